using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using renrorel;
using renrorel.Authentication;
using renrorel.ComputersSettings;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.ImportExportSettings;
using renrorel.ProfilesSettings;
using renrorel.Reporting;
using renrorel.RulesSettings;
using renrorel.SQLServerAudit;
using renrorel.UsersSettings;
using Xunit;
using ActionType = renrorel.ESMSettings.ActionType;

namespace Tests.Renrorel
{
    /// <summary>
    /// Settings added through the managers, read back by a new process, exported to a file and imported into an empty
    /// settings folder.
    /// </summary>
    public class SettingsTransferTests
    {
        // the reader's lines: the computers of the groups, the SQL audit group, the rule, the user's group, its logins,
        // the job and the report's next generation, all of the names that start with args[0]
        private const string Reader = @"
            string p = args[0];
            var computers = new renrorel.ComputersSettings.ComputersManager();
            foreach (var g in renrorel.ComputersSettings.ComputersManager.GetGroups())
                if (g.Name.StartsWith(p)) foreach (var c in computers.GetComputers(g.Id)) Console.WriteLine(""computer "" + g.Name + ""/"" + c.Name);
            foreach (var g in renrorel.SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings().Groups)
                if (g.Name.StartsWith(p)) Console.WriteLine(""sql "" + g.Name + ""/"" + g.Servers[0].Name);
            foreach (var f in renrorel.RulesConfig.RulesConfig.GetFolderList())
            {
                var folder = new renrorel.RulesConfig.RuleFolder(); folder.Id = f.Id;
                renrorel.RulesConfig.RulesConfig.LoadSingleFolder(ref folder);
                foreach (var r in folder.Rules) if (r.Name.StartsWith(p)) Console.WriteLine(""rule "" + renrorel.RulesConfig.RulesConfig.GetFullFolderName(f.Id) + ""\\"" + r.Name);
            }
            var users = new renrorel.UsersSettings.UsersManager();
            Console.WriteLine(""user "" + users.GetGroupById(users.GetUserByName(p + ""user"").GroupsIds[0]).Name);
            Console.WriteLine(""login "" + renrorel.Authentication.AuthenticationSettings.LoginUser(p + ""user"", ""pw"") + "" "" + renrorel.Authentication.AuthenticationSettings.LoginUser(p + ""user"", ""wrong""));
            foreach (var j in renrorel.ImportExportSettings.ImpExpSettingsMgr.GetJobs()) if (j.Path == p) Console.WriteLine(""job "" + j.Path);
            foreach (var r in renrorel.Reporting.ReportHelper.ReadData()) if (r.Name == p) Console.WriteLine(""report "" + r.ScheduleInfo.GetNextGenerationDate().ToString(""yyyy-MM-dd HH:mm ddd"", System.Globalization.CultureInfo.InvariantCulture));";

        private static ActionType KeepExisting(string name)
        {
            return ActionType.KeepExisting;
        }

        private static ActionType AddNew(string name)
        {
            return ActionType.AddNew;
        }

        private static List<string> ComputersAndUsers(string prefix)
        {
            ComputersManager computers = new ComputersManager();
            UsersManager users = new UsersManager();
            return computers.GetAllComputers().Where(c => c.Name.StartsWith(prefix)).Select(c => computers.GetGroup(c.GroupId).Name + "/" + c.Name)
                .Concat(users.GetUsers().Where(u => u.Name.StartsWith(prefix)).Select(u => u.Name + " in " + string.Join(",", u.GroupsIds.Select(id => users.GetGroupById(id).Name))))
                .OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void AddedSettingsAreReadByANewProcessAndAnExportImportedIntoAnEmptyFolderHoldsTheSameComputersAndUsers()
        {
            string p = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
            ComputersManager computers = new ComputersManager();
            foreach (string name in new[] { p + "servers", p + "desks" })
            {
                ComputerGroupInfo group = new ComputerGroupInfo { Name = name, Enabled = true };
                computers.AddGroup(group);
                computers.AddComputer(new ComputerInfo { Name = p + name.Substring(p.Length, 3) + "1", GroupId = group.Id, Enabled = true });
                computers.AddComputer(new ComputerInfo { Name = p + name.Substring(p.Length, 3) + "2", GroupId = group.Id, Enabled = true });
            }
            SQLServerAuditSettings sql = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo sqlGroup = new SQLGroupInfo { Name = p + "sql", Password = "sqlpw" };
            sqlGroup.Servers.Add(new SQLServerInfo { Name = "db01" });
            sql.Groups.Add(sqlGroup);
            SQLServerAuditSettingsMgr.SaveSettings(sql);

            DObj folder = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Windows." + p);
            ProfilesManager profiles = new ProfilesManager();
            profiles.UpdateProfileFolder(new ProfileFolder { Id = folder.Id, Name = p + "folder" });
            Profile ruleSet = new Profile { Id = Guid.NewGuid(), Name = "set", Type = ProfileType.WindowsEvents };
            profiles.UpdateProfile(ruleSet, folder.Id);
            new RulesManager().AddRule(new RuleInfo { Name = p + "rule", ProfileId = ruleSet.Id, Enabled = true });

            UsersManager users = new UsersManager();
            users.AddGroup(new Group { Name = p + "operators", Rights = (int)Rights.Read });
            users.AddUser(new User { Name = p + "user", Password = "pw", GroupsIds = new List<Guid> { users.GetGroupByName(p + "operators").Id } });
            ImpExpSettingsMgr.AddJob(new ImportExportJob { Path = p, Priority = ImpExpSettingsMgr.GetMaxPriority() + 1 });
            ReportHeader report = new ReportHeader { Name = p };
            report.ScheduleInfo = new ReportSchedule(new DateTime(2020, 1, 6, 7, 30, 0), RecurrancePatternType.Weekly, new RecurrancePatternWeekly { EveryX = 1, SelectedWeekDays = new List<DayOfWeek> { DayOfWeek.Wednesday } });
            List<ReportHeader> reports = ReportHelper.ReadData();
            reports.Add(report);
            ReportHelper.SaveData(reports);
            ConfigMgr.FlushSettings();

            DateTime wednesday = DateTime.Today.AddDays(((int)DayOfWeek.Wednesday - (int)DateTime.Today.DayOfWeek + 7) % 7).AddHours(7.5);
            if (wednesday < DateTime.Now)
                wednesday = wednesday.AddDays(7);
            string[] read = ConfigMgrTests.RunProgram("settingsreader2.exe", Reader, p).Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal(new[] {
                "computer " + p + "servers/" + p + "ser1", "computer " + p + "servers/" + p + "ser2",
                "computer " + p + "desks/" + p + "des1", "computer " + p + "desks/" + p + "des2",
                "sql " + p + "sql/db01", "rule " + p + "folder\\set\\" + p + "rule", "user " + p + "operators", "login True False",
                "job " + p, "report " + wednesday.ToString("yyyy-MM-dd HH:mm ddd", System.Globalization.CultureInfo.InvariantCulture) }.OrderBy(l => l, StringComparer.Ordinal), read.OrderBy(l => l, StringComparer.Ordinal));

            List<string> exported = ComputersAndUsers(p);
            string file = Path.Combine(Config.DataFolder, p + ".settings");
            ESMSettingsManager.SaveObjectsList(ESMSettingsManager.DictionaryFromTree(ConfigMgr.FetchObjects(new List<string> { "ESM Settings" })), file);

            string empty = Path.Combine(Config.DataFolder, p, "Settings");
            foreach (string list in Directory.GetFiles(Config.DataFolder_Settings.Replace('\\', '/'), "settingsIni.xml", SearchOption.AllDirectories))
            {
                string target = empty + list.Substring(Config.DataFolder_Settings.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(list, target);
            }
            SettingsStorage original = ConfigMgr.Settings;
            ConfigMgr.CfgMutex.WaitOne();
            ConfigMgr.Settings = new SettingsStorage(empty);
            ConfigMgr.CfgMutex.Release();
            try
            {
                Assert.Empty(ComputersAndUsers(p));
                ConfigMgr.MergeObjects(ESMSettingsManager.LoadObjectsList(file));
                Assert.Equal(exported, ComputersAndUsers(p));
                Assert.Equal("sqlpw", SQLServerAuditSettingsMgr.LoadSettings().LookupGroupByName(p + "sql").Password);
                Assert.True(AuthenticationSettings.LoginUser(p + "user", "pw"));

                User user = users.GetUserByName(p + "user");
                user.EmailAddress = "kept@example.test";
                users.UpdateUser(user);
                ESMSettingsManager.SetConfimationCallback(KeepExisting);
                ConfigMgr.MergeObjects(ESMSettingsManager.LoadObjectsList(file));
                Assert.Equal("kept@example.test", users.GetUserByName(p + "user").EmailAddress);
                Assert.Contains("ESM Settings.Authentication.Users." + p + "user", ESMSettingsManager.LoadObjectsListFromFolder(Path.Combine(Config.DataFolder, p)).Keys);
            }
            finally
            {
                ESMSettingsManager.SetConfimationCallback(null);
                ConfigMgr.CfgMutex.WaitOne();
                ConfigMgr.Settings = original;
                ConfigMgr.CfgMutex.Release();
            }
        }

        [Fact]
        public void GroupImportedAsNewBesideOneOfItsNameIsListedUnderItsNewName()
        {
            string p = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
            ComputersManager computers = new ComputersManager();
            computers.AddGroup(new ComputerGroupInfo { Name = p + "alpha", Enabled = true });
            string name = "ESM Settings.Event Sources.Computer Groups." + p + "alpha";
            Dictionary<string, DObj> import = ConfigMgr.FetchObjects(new List<string> { name });
            import[name]["Description"] = "imported";

            ESMSettingsManager.SetConfimationCallback(AddNew);
            try
            {
                ConfigMgr.MergeObjects(import);
            }
            finally
            {
                ESMSettingsManager.SetConfimationCallback(null);
            }
            Assert.Equal(new[] { p + "alpha", p + "alpha (2)" }, ComputersManager.GetGroups().Select(g => g.Name).Where(n => n.StartsWith(p)).OrderBy(n => n, StringComparer.Ordinal));
        }
    }
}
