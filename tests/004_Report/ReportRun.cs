using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.ProfilesSettings;
using renrorel.RulesSettings;
using NSESMSettings.NSProcessing.NSRuleSets;
using NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets;

namespace Tests.Report
{
    /// <summary>
    /// Runs esmreport.exe as a user does (mono, MONO_IOMAP=all, the viewer stand-ins on PATH) beside the tests, so it
    /// reads the tests' Data folder; and fills the settings it reports on through 001's managers.
    /// </summary>
    internal static class ReportRun
    {
        public static string Run(out int exitCode, params string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo info = new ProcessStartInfo("mono");
            info.Arguments = "\"" + Path.Combine(folder, "esmreport.exe") + "\"";
            foreach (string arg in args)
                info.Arguments += " \"" + arg + "\"";
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = folder;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["PATH"] = ViewerFolder() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        /// <summary>The run ended as a generated report ends it: the program kills itself (137 under Mono).</summary>
        public static string RunToReport(params string[] args)
        {
            int exitCode;
            string output = Run(out exitCode, args);
            Xunit.Assert.True(exitCode == 137, output);
            return output;
        }

        public static string NewTarget()
        {
            string target = Path.Combine(Path.GetTempPath(), "esmreport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(target);
            return target;
        }

        public static string DayFolder(string target)
        {
            return Path.Combine(target, "Reports " + DateTime.Now.Date.ToString("yyyy-MM-dd"));
        }

        private static string ViewerFolder()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string viewer = Path.Combine(dir.FullName, "stubs", "viewer");
                if (Directory.Exists(viewer))
                    return viewer;
            }
            throw new DirectoryNotFoundException("stubs/viewer");
        }

        /// <summary>
        /// Settings of two groups and three computers (A and B in the first group, C in the second, every log kind
        /// inherited), the first group applying a rule folder whose rule set holds two Windows rules. Both groups read
        /// Windows logs and SNMP traps, the first one syslog too. The groups that were there before go.
        /// </summary>
        public static ReportNames Configure()
        {
            ReportNames names = new ReportNames();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            ComputersManager computers = new ComputersManager();
            foreach (ComputerGroupInfo old in ComputersManager.GetGroups())
                computers.DeleteGroup(old.Id);

            names.FolderName = "Folder " + tag;
            names.RuleSetName = "Rule set " + tag;
            Guid folderId = AddRuleSet(O_WindowsRuleSets._DObj, names.FolderName, names.RuleSetName, out names.RuleSetId);
            names.RuleNames = new[] { "Logon failures " + tag, "Service stops " + tag };
            AddRule(names.RuleSetId, names.RuleNames[0], 0, RuleType.WindowsEvents, "4625");
            AddRule(names.RuleSetId, names.RuleNames[1], 1, RuleType.WindowsEvents, "7036");

            names.GroupNames = new[] { "Servers " + tag, "Desks " + tag };
            names.ComputerNames = new[] { "A-" + tag, "B-" + tag, "C-" + tag };
            Guid[] groupIds = new Guid[2];
            for (int i = 0; i < 2; i++)
            {
                ComputerGroupInfo group = new ComputerGroupInfo();
                group.Name = names.GroupNames[i];
                group.Enabled = true;
                group.ScanFrequency = 600;
                group.WindowsEventsLogs.Add(Guid.NewGuid());
                group.SyslogProcessEvents = i == 0;
                group.SNMPTrapsProcessEvents = true;
                if (i == 0)
                    group.Profiles.Add(folderId);
                computers.AddGroup(group);
                groupIds[i] = group.Id;
            }
            for (int i = 0; i < 3; i++)
            {
                ComputerInfo computer = new ComputerInfo();
                computer.Name = names.ComputerNames[i];
                computer.GroupId = groupIds[i < 2 ? 0 : 1];
                computer.Enabled = true;
                computer.WindowsEventsInheritSettings = true;
                computer.SyslogInheritSettings = true;
                computer.SNMPTrapsInheritSettings = true;
                computer.W3CInheritSettings = true;
                computers.AddComputer(computer);
            }
            ConfigMgr.FlushSettings();
            return names;
        }

        /// <summary>A rule folder in the rule sets of a kind of log, holding one rule set; returns the folder's id.</summary>
        public static Guid AddRuleSet(DObj kind, string folderName, string ruleSetName, out Guid ruleSetId)
        {
            C_RuleFolder folder = new C_RuleFolder(kind.GetFullName(), folderName);
            folder.Name = folderName;
            folder.Priority = 1;
            Profile ruleSet = new Profile { Id = Guid.NewGuid(), Name = ruleSetName, Priority = 1 };
            new ProfilesManager().UpdateProfile(ruleSet, folder._DObj.Id);
            ruleSetId = ruleSet.Id;
            return folder._DObj.Id;
        }

        /// <summary>An enabled rule of the rule set matching one event ID; the rule set lists its rules by priority.</summary>
        public static void AddRule(Guid ruleSetId, string name, int priority, RuleType type, string eventId)
        {
            RuleInfo rule = new RuleInfo();
            rule.ProfileId = ruleSetId;
            rule.Name = name;
            rule.Enabled = true;
            rule.Priority = priority;
            rule.Type = type;
            renrorel.FiltersSettings.FilterLine line = new renrorel.FiltersSettings.FilterLine();
            line.FieldName = "event ID";
            line.FieldOperator = FieldOperator.Equal;
            line.FieldType = FieldType.Integer;
            line.Value = eventId;
            rule.Filter.Lines.Add(line);
            new RulesManager().AddRule(rule);
        }
    }

    internal class ReportNames
    {
        public string FolderName;
        public string RuleSetName;
        public Guid RuleSetId;
        public string[] RuleNames;
        public string[] GroupNames;
        public string[] ComputerNames;
    }
}
