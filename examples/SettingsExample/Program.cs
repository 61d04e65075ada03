using System;
using System.Collections.Generic;
using System.IO;
using renrorel;
using renrorel.Authentication;
using renrorel.ComputersSettings;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.ImportExportSettings;
using renrorel.ProfilesSettings;
using renrorel.Reporting;
using renrorel.RulesConfig;
using renrorel.RulesSettings;
using renrorel.SQLServerAudit;
using renrorel.UsersSettings;

namespace SettingsExample
{
    /// <summary>
    /// A caller of the settings library in short. Usage:
    ///   SettingsExample.exe add                    adds two computer groups with computers, an SQL audit group, a rule
    ///                                              folder with a rule, a user in a group, an import/export job and a
    ///                                              weekly report
    ///   SettingsExample.exe show                   reads them back through the managers and tries the user's login
    ///   SettingsExample.exe export file            writes the settings to a file
    ///   SettingsExample.exe import file folder     imports that file into the empty settings folder "folder" and shows
    ///                                              the computers and users it then holds
    /// Settings are saved when the program ends.
    /// </summary>
    class Program
    {
        const string Example = "Example";

        static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "show";
            if (command == "add")
                Add();
            else if (command == "export" && args.Length > 1)
                Export(args[1]);
            else if (command == "import" && args.Length > 2)
                Import(args[1], args[2]);
            else if (command == "show")
                Show();
            else
            {
                Console.WriteLine("Usage: SettingsExample.exe add | show | export file | import file folder");
                return 1;
            }
            return 0;
        }

        static void Add()
        {
            ComputersManager computers = new ComputersManager();
            foreach (string name in new string[] { Example + " servers", Example + " workstations" })
            {
                ComputerGroupInfo group = new ComputerGroupInfo { Name = name, Enabled = true, IsServer = name.EndsWith("servers") };
                computers.AddGroup(group);
                for (int i = 1; i <= 2; i++)
                    computers.AddComputer(new ComputerInfo { Name = name.Split(' ')[1].Substring(0, 3) + "0" + i, GroupId = group.Id, Enabled = true, InheritIsServer = true });
            }

            SQLServerAuditSettings sql = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo sqlGroup = new SQLGroupInfo { Name = Example + " databases", Enabled = true, SqlServerType = SQLServerType.SQLServer };
            sqlGroup.Servers.Add(new SQLServerInfo { Name = "db01\\audit", Enabled = true, Port = 1433, InheritSettings = true });
            sql.Groups.RemoveAll(delegate(SQLGroupInfo g) { return g.Name == sqlGroup.Name; });
            sql.Groups.Add(sqlGroup);
            SQLServerAuditSettingsMgr.SaveSettings(sql);

            // a rule folder of the Windows rule sets, a rule set in it and a rule in that
            DObj folderObj = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Windows." + Example);
            ProfilesManager profiles = new ProfilesManager();
            profiles.UpdateProfileFolder(new ProfileFolder { Id = folderObj.Id, Name = Example + " rules", Priority = 1 });
            Profile ruleSet = profiles.GetProfiles(folderObj.Id).Find(delegate(Profile p) { return p.Name == "Logons"; })
                ?? new Profile { Id = Guid.NewGuid(), Name = "Logons", Priority = 1, Type = ProfileType.WindowsEvents };
            profiles.UpdateProfile(ruleSet, folderObj.Id);
            RuleInfo rule = new RuleInfo { Name = "Failed logons", ProfileId = ruleSet.Id, Enabled = true, Priority = 1 };
            rule.Importance = 3;
            new RulesManager().AddRule(rule);

            UsersManager users = new UsersManager();
            users.AddGroup(new Group { Name = Example + " operators", Rights = (int)Rights.Read });
            Group operators = users.GetGroupByName(Example + " operators");
            users.AddUser(new User { Name = "example.user", Password = "secret", EmailAddress = "user@example.test", GroupsIds = new List<Guid> { operators.Id } });

            if (!ImpExpSettingsMgr.GetJobs().Exists(delegate(ImportExportJob j) { return j.Occurrence == Example; }))
                ImpExpSettingsMgr.AddJob(new ImportExportJob { Priority = ImpExpSettingsMgr.GetMaxPriority() + 1, Enabled = true, Path = "exports", Occurrence = Example });

            ReportHeader report = new ReportHeader { Name = Example + " weekly report" };
            // columns of the events table
            foreach (string column in new string[] { "date", "monitored machine", "severity", "message text" })
                report.Columns.Add(new ReportColumn { Name = column });
            report.ScheduleInfo = new ReportSchedule(new DateTime(2020, 1, 6, 7, 30, 0), RecurrancePatternType.Weekly,
                new RecurrancePatternWeekly { EveryX = 1, SelectedWeekDays = new List<DayOfWeek> { DayOfWeek.Monday } });
            List<ReportHeader> reports = ReportHelper.ReadData();
            reports.RemoveAll(delegate(ReportHeader r) { return r.Name == report.Name; });
            reports.Add(report);
            ReportHelper.SaveData(reports);

            Console.WriteLine("Settings added.");
        }

        static void Show()
        {
            ShowComputersAndUsers();

            foreach (SQLGroupInfo group in SQLServerAuditSettingsMgr.LoadSettings().Groups)
                foreach (SQLServerInfo server in group.Servers)
                    Console.WriteLine("SQL audit group {0}: {1} port {2}", group.Name, server.Name, server.Port);

            foreach (RuleFolder folder in RulesConfig.GetFolderList())
            {
                RuleFolder loaded = new RuleFolder { Id = folder.Id };
                RulesConfig.LoadSingleFolder(ref loaded);
                foreach (Rule rule in loaded.Rules)
                    Console.WriteLine("Rule {0}\\{1} ({2})", RulesConfig.GetFullFolderName(folder.Id), rule.Name, rule.Classification);
            }

            Console.WriteLine("Login of example.user with its password: {0}, with another: {1}",
                AuthenticationSettings.LoginUser("example.user", "secret"), AuthenticationSettings.LoginUser("example.user", "wrong"));

            foreach (ImportExportJob job in ImpExpSettingsMgr.GetJobs())
                Console.WriteLine("Import/export job {0}: path {1}, priority {2}", job.Id, job.Path, job.Priority);

            foreach (ReportHeader report in ReportHelper.ReadData())
                if (report.ScheduleInfo.RPatternType == RecurrancePatternType.Weekly)
                    Console.WriteLine("Report {0} next generated {1:yyyy-MM-dd HH:mm} ({1:dddd})", report.Name, report.ScheduleInfo.GetNextGenerationDate());
        }

        static void ShowComputersAndUsers()
        {
            ComputersManager computers = new ComputersManager();
            foreach (ComputerInfo computer in computers.GetAllComputers())
                Console.WriteLine("Computer {0} in group {1}", computer.Name, computers.GetGroup(computer.GroupId).Name);

            UsersManager users = new UsersManager();
            foreach (User user in users.GetUsers())
            {
                List<string> groups = new List<string>();
                foreach (Guid id in user.GroupsIds)
                    groups.Add(users.GetGroupById(id).Name);
                Console.WriteLine("User {0} in groups {1}", user.Name, string.Join(", ", groups.ToArray()));
            }
        }

        static void Export(string fileName)
        {
            Dictionary<string, DObj> objects = ConfigMgr.FetchObjects(new List<string> { "ESM Settings" });
            ESMSettingsManager.SaveObjectsList(ESMSettingsManager.DictionaryFromTree(objects), fileName);
            Console.WriteLine("Settings exported to {0}.", fileName);
        }

        static void Import(string fileName, string folder)
        {
            // an empty settings folder: the settings lists of this installation without their objects
            foreach (string list in Directory.GetFiles(Config.DataFolder_Settings.Replace('\\', Path.DirectorySeparatorChar), "settingsIni.xml", SearchOption.AllDirectories))
            {
                string target = folder + list.Substring(Config.DataFolder_Settings.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(list, target, true);
            }
            ConfigMgr.CfgMutex.WaitOne();
            ConfigMgr.Settings = new SettingsStorage(folder);
            ConfigMgr.CfgMutex.Release();

            ConfigMgr.MergeObjects(ESMSettingsManager.LoadObjectsList(fileName));
            ConfigMgr.FlushSettings();
            Console.WriteLine("Settings imported into {0}.", folder);
            ShowComputersAndUsers();
        }
    }
}
