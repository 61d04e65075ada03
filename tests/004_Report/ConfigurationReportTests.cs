using System;
using System.Collections.Generic;
using System.IO;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.ESMSettings.Data;
using renrorel.RulesSettings;
using renrorel.UsersSettings;
using NSESMSettings.NSProcessing.NSActionProfiles;
using NSESMSettings.NSProcessing.NSRuleSets;
using NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets;
using Xunit;

namespace Tests.Report
{
    public class ConfigurationReportTests
    {
        [Fact]
        public void AllComputersReportHoldsComputersRulesAndRuleSetsAndIsReusedWhileNothingChanges()
        {
            ReportNames names = ReportRun.Configure();
            string target = ReportRun.NewTarget();

            ReportRun.RunToReport("/type:configuration", "/target:" + target);

            string day = ReportRun.DayFolder(target);
            string csv = File.ReadAllText(Path.Combine(day, "computers.csv"));
            foreach (string computer in names.ComputerNames)
                Assert.True(File.Exists(Path.Combine(day, computer + "-Rules.html")), computer);
            // the heading names the columns of the rows below it
            Assert.StartsWith("Group Name,Computer Name,Status,Rule Folder,Rule Name,Rule Importance,Log File Monitored,Event IDS,", csv);
            // the second group applies no rule set, so its computer has no rule rows
            Assert.Contains(names.GroupNames[0] + "," + names.ComputerNames[0] + ",Yes," + names.FolderName + "\\" + names.RuleSetName + "," + names.RuleNames[0] + ",Unclassified,,4625,", csv);
            Assert.Contains(names.GroupNames[0] + "," + names.ComputerNames[1] + ",Yes," + names.FolderName + "\\" + names.RuleSetName + "," + names.RuleNames[1] + ",Unclassified,,7036,", csv);
            Assert.DoesNotContain(names.ComputerNames[2], csv);
            // evaluation mode (no licence library here): every other row is withheld
            string rulesPage = File.ReadAllText(Path.Combine(day, names.ComputerNames[1] + "-Rules.html"));
            Assert.Contains(names.RuleNames[1], rulesPage);
            Assert.DoesNotContain(names.RuleNames[0], rulesPage);
            Assert.Contains(names.ComputerNames[1] + "-Rules.html", File.ReadAllText(Path.Combine(day, "computers.html")));
            Assert.Contains("evaluation mode", File.ReadAllText(Path.Combine(day, "computers.html")));
            string ruleSetPage = Path.Combine(day, "RuleSets", "Windows", names.FolderName, names.RuleSetName, names.RuleSetName + ".html");
            Assert.Contains(names.RuleSetName, File.ReadAllText(ruleSetPage));
            Assert.True(File.Exists(Path.Combine(day, "ReportInfo.xml")));

            string again = ReportRun.RunToReport("/type:configuration", "/target:" + target);
            Assert.Contains("Configuration has not changed!", again);
            Assert.Empty(Directory.GetDirectories(target, "Reports *_old_*"));
        }

        [Fact]
        public void OneComputerReportIsMadeForThatComputerAndRemadeInANewFolderWhenTheRulesChange()
        {
            ReportNames names = ReportRun.Configure();
            string target = ReportRun.NewTarget();
            string computer = names.ComputerNames[0];

            ReportRun.RunToReport("/type:configuration", "/source:" + computer.ToLowerInvariant(), "/target:" + target);

            string day = ReportRun.DayFolder(target);
            Assert.Contains(names.RuleNames[1], File.ReadAllText(Path.Combine(day, computer.ToLowerInvariant() + "-Rules.html")));
            string csv = File.ReadAllText(Path.Combine(day, "Computer_" + computer + ".csv"));
            Assert.Contains("," + computer + ",Yes,", csv);
            Assert.DoesNotContain(names.ComputerNames[1], csv);
            Assert.False(File.Exists(Path.Combine(day, "computers.html")));

            // the change must come after the first report's time, which the second run compares it with
            System.Threading.Thread.Sleep(1100);
            string added = "Added rule, " + computer;
            ReportRun.AddRule(names.RuleSetId, added, 2, RuleType.WindowsEvents, "4740");
            // it mails two groups and a user deleted since
            UsersManager users = new UsersManager();
            users.AddGroup(new Group { Name = "Ops " + computer });
            users.AddGroup(new Group { Name = "Admins " + computer });
            User gone = new User { Name = "gone." + computer, Password = "secret" };
            users.AddUser(gone);
            users.DeleteUser(gone);
            DObj mail = O_ActionProfiles._DObj.LookupOrCreateTLObjectByName(Guid.NewGuid().ToString());
            mail["Name"] = "Mail " + computer;
            mail["SendEmailNotification"] = true;
            mail["EmailNotificationGroups"] = new List<Guid> { users.GetGroupByName("Ops " + computer).Id, users.GetGroupByName("Admins " + computer).Id };
            mail["EmailNotificationUsers"] = new List<Guid> { gone.Id };
            DObj rule = O_RuleSets._DObj.LookupObjectById(names.RuleSetId).LookupOrCreateTLObjectByName(added);
            rule["ActionType"] = (int)renrorel.RulesConfig.Rule.ActionTypes.UseAProfile;
            rule["ActionProfileId"] = mail.Id;
            ConfigMgr.FlushSettings();
            ReportRun.RunToReport("/type:configuration", "/source:" + computer, "/target:" + target);

            Assert.Single(Directory.GetDirectories(target, "Reports *_old_*"));
            // a comma in the rule's name or between the recipients stays inside its quoted value
            string again = File.ReadAllText(Path.Combine(day, "Computer_" + computer + ".csv"));
            Assert.Contains(",\"" + added + "\",Unclassified,", again);
            Assert.Contains(",No,\"Ops " + computer + ",Admins " + computer + "\",Disabled", again);
        }

        [Fact]
        public void GroupReportHoldsTheComputersOfThatGroupOnly()
        {
            ReportNames names = ReportRun.Configure();
            string target = ReportRun.NewTarget();

            string output = ReportRun.RunToReport("/type:configuration", "/group:" + names.GroupNames[0], "/target:" + target);

            string day = ReportRun.DayFolder(target);
            string html = File.ReadAllText(Path.Combine(day, "ComputerGroup_" + names.GroupNames[0] + ".html"));
            Assert.Contains(names.ComputerNames[1] + "-Rules.html", html);
            Assert.DoesNotContain(names.ComputerNames[2], html);
            string csv = File.ReadAllText(Path.Combine(day, "ComputerGroup_" + names.GroupNames[0] + ".csv"));
            Assert.Contains("," + names.ComputerNames[0] + ",", csv);
            Assert.Contains("," + names.ComputerNames[1] + ",", csv);
            Assert.DoesNotContain(names.ComputerNames[2], csv);
            Assert.Contains("IExplore.exe: ", output);
            Assert.Contains("ComputerGroup_" + names.GroupNames[0] + ".html", output);

            string unknown = ReportRun.RunToReport("/type:configuration", "/group:No such group", "/target:" + ReportRun.NewTarget());
            Assert.Contains("No information was found for group: No such group", unknown);
        }

        [Fact]
        public void ComputerKeepingItsOwnSyslogAndTextRulesIsReportedWithThemWhileItsGroupArchivesAll()
        {
            ReportNames names = ReportRun.Configure();
            string computer = names.ComputerNames[2];
            Guid ruleSetId;
            Guid folderId = ReportRun.AddRuleSet(O_SyslogRuleSets._DObj, "Own " + computer, "Own set " + computer, out ruleSetId);
            ReportRun.AddRule(ruleSetId, "Syslog rule " + computer, 0, RuleType.SyslogEvents, "1");
            ReportRun.AddRule(ruleSetId, "Text rule " + computer, 1, RuleType.W3CLogs, "2");
            ComputersManager computers = new ComputersManager();
            ComputerGroupInfo group = computers.GetGroupByName(names.GroupNames[1]);
            group.SyslogArchiveAll = true;
            group.W3cArchiveAll = true;
            computers.UpdateGroup(group);
            ComputerInfo info = computers.GetComputerByName(computer);
            info.SyslogInheritSettings = false;
            info.W3CInheritSettings = false;
            info.Profiles.Add(folderId);
            computers.UpdateComputer(info);
            ConfigMgr.FlushSettings();
            string target = ReportRun.NewTarget();

            ReportRun.RunToReport("/type:configuration", "/source:" + computer, "/format:CSV", "/target:" + target);

            string csv = File.ReadAllText(Path.Combine(ReportRun.DayFolder(target), "Computer_" + computer + ".csv"));
            Assert.Contains(",Syslog rule " + computer + ",", csv);
            Assert.Contains(",Text rule " + computer + ",", csv);

            // its own Windows and SNMP settings apply its folders; its syslog archives all: no syslog rules, whatever the kinds before
            info.WindowsEventsInheritSettings = false;
            info.SNMPTrapsInheritSettings = false;
            info.SyslogArchiveAll = true;
            computers.UpdateComputer(info);
            ConfigMgr.FlushSettings();
            target = ReportRun.NewTarget();
            ReportRun.RunToReport("/type:configuration", "/source:" + computer, "/format:CSV", "/target:" + target);
            csv = File.ReadAllText(Path.Combine(ReportRun.DayFolder(target), "Computer_" + computer + ".csv"));
            Assert.DoesNotContain(",Syslog rule " + computer + ",", csv);
            Assert.Contains(",Text rule " + computer + ",", csv);
        }
    }
}
