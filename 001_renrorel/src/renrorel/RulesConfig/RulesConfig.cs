using System;
using System.Collections.Generic;
using renrorel.DbStructure;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.ProfilesSettings;
using NSESMSettings.NSProcessing.NSRuleSets;

namespace renrorel.RulesConfig
{
    /// <summary>
    /// Rule folders and their rules as read from the rule sets in the settings tree (see ProfilesManager:
    /// "ESM Settings.Processing.Rule Sets", an object per kind of log, its folders, their rule sets, their rules).
    /// Folders and rule sets are both RuleFolders; a rule set's parent is its folder.
    /// </summary>
    public static class RulesConfig
    {
        // the default action profiles, in the order of Rule.Classifications
        private static string[] m_defaultProfiles = new string[] { "<!Unclassified!>", "<!Low!>", "<!Medium!>", "<!High!>", "<!Critical!>", "<!Noise!>" };

        // the log formats of the rule types (RulesSettings.RuleType)
        private static string[] m_logFormats = new string[] { "windows", "syslog", "text", "sql", "text", "snmp", "oracle" };

        public static ProfilesSettings.ActionProfile GetDefaultActionProfile(int classification)
        {
            if (classification < 0 || classification >= m_defaultProfiles.Length)
            {
                return null;
            }
            return ProfilesManager.GetActionProfileByName(m_defaultProfiles[classification]);
        }

        public static ProfilesSettings.ActionProfile GetActionProfile(Guid id)
        {
            return ProfilesManager.GetActionProfileById(id);
        }

        /// <summary>
        /// The names from the top folder down to this one, joined by '\'; empty for an unknown id.
        /// </summary>
        public static string GetFullFolderName(Guid id)
        {
            DObj obj = GetFolderObj(id);
            string name = "";
            while (obj != null && ProfilesManager.RuleSetsDepth(obj) >= ProfilesManager.DEPTH_FOLDER)
            {
                name = name.Length == 0 ? FolderName(obj) : FolderName(obj) + "\\" + name;
                obj = obj.Parent;
            }
            return name;
        }

        /// <summary>
        /// The given folders with every rule set below them, each id once.
        /// </summary>
        public static List<Guid> CompleteFolderIdsList(List<Guid> ids)
        {
            List<Guid> result = new List<Guid>();
            foreach (Guid id in ids)
            {
                DObj obj = GetFolderObj(id);
                if (obj == null)
                {
                    continue;
                }
                if (!result.Contains(id))
                {
                    result.Add(id);
                }
                if (ProfilesManager.RuleSetsDepth(obj) == ProfilesManager.DEPTH_FOLDER)
                {
                    foreach (DObj ruleSet in obj.Objs.Values)
                    {
                        if (!result.Contains(ruleSet.Id))
                        {
                            result.Add(ruleSet.Id);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the folder of folder.Id: its name, description, priority, parent and, for a rule set, its rules by priority.
        /// </summary>
        public static void LoadSingleFolder(ref RuleFolder folder)
        {
            DObj obj = GetFolderObj(folder.Id);
            if (obj == null)
            {
                LANDETROLog.LogWarning("Rule folder {0} not found.", folder.Id);
                return;
            }
            FillFolder(folder, obj);
            folder.Rules = new List<Rule>();
            if (ProfilesManager.RuleSetsDepth(obj) == ProfilesManager.DEPTH_RULE_SET)
            {
                foreach (DObj ruleObj in obj.Objs.Values)
                {
                    folder.Rules.Add(RuleFromObj(ruleObj));
                }
                folder.Rules.Sort(delegate(Rule r1, Rule r2) { return r1.Priority.CompareTo(r2.Priority); });
            }
        }

        /// <summary>
        /// Every folder and rule set, without rules.
        /// </summary>
        public static List<RuleFolder> GetFolderList()
        {
            List<RuleFolder> folders = new List<RuleFolder>();
            foreach (DObj typeObj in O_RuleSets._DObj.Objs.Values)
            {
                foreach (DObj folderObj in typeObj.Objs.Values)
                {
                    RuleFolder folder = new RuleFolder();
                    FillFolder(folder, folderObj);
                    folders.Add(folder);
                    foreach (DObj ruleSetObj in folderObj.Objs.Values)
                    {
                        RuleFolder ruleSet = new RuleFolder();
                        FillFolder(ruleSet, ruleSetObj);
                        folder.SubFolders.Add(ruleSet);
                        folders.Add(ruleSet);
                    }
                }
            }
            return folders;
        }

        // a folder or a rule set
        private static DObj GetFolderObj(Guid id)
        {
            DObj obj = O_RuleSets._DObj.LookupObjectById(id);
            int depth = ProfilesManager.RuleSetsDepth(obj);
            return depth == ProfilesManager.DEPTH_FOLDER || depth == ProfilesManager.DEPTH_RULE_SET ? obj : null;
        }

        private static string FolderName(DObj obj)
        {
            return ProfilesManager.Val(obj, "Name", obj.Name);
        }

        private static void FillFolder(RuleFolder folder, DObj obj)
        {
            folder.Id = obj.Id;
            folder.Name = FolderName(obj);
            folder.Description = ProfilesManager.Val(obj, "Description", "");
            folder.Priority = ProfilesManager.Val(obj, "Priority", 0);
            folder.ParentId = ProfilesManager.RuleSetsDepth(obj) == ProfilesManager.DEPTH_FOLDER ? Guid.Empty : obj.Parent.Id;
        }

        // a rule as RulesSettings.RulesManager stores it (C_Rule)
        private static Rule RuleFromObj(DObj obj)
        {
            Rule rule = new Rule();
            rule.Id = obj.Id;
            rule.FolderId = obj.Parent.Id;
            rule.Name = ProfilesManager.Val(obj, "Name", obj.Name);
            rule.Description = ProfilesManager.Val(obj, "Description", "");
            rule.Enabled = ProfilesManager.Val(obj, "Enabled", false);
            rule.Priority = ProfilesManager.Val(obj, "Priority", 0);
            rule.Classification = (Rule.Classifications)ProfilesManager.Val(obj, "Importance", 0);
            rule.ActionType = (Rule.ActionTypes)ProfilesManager.Val(obj, "ActionType", 0);
            rule.ActionProfileId = ProfilesManager.Val(obj, "ActionProfileId", Guid.Empty);
            rule.ThresholdEnabled = ProfilesManager.Val(obj, "EnableThreshold", false);
            rule.ThresholdMode = ProfilesManager.Val(obj, "ThresholdMode", RuleThresholdMode.ThresholdPerOccurence);
            rule.ThresholdOccurences = ProfilesManager.Val(obj, "ThresholdOccurrences", 0);
            rule.ThresholdInterval = ProfilesManager.Val(obj, "ThresholdInterval", 0);
            rule.NOTTypeMatch = (Rule.NOTTypes)ProfilesManager.Val(obj, "NormalOperationalTime", 0);
            rule.Tag = ProfilesManager.Val(obj, "Tag", "");

            int type = ProfilesManager.Val(obj, "Type", 0);
            if (type >= 0 && type < m_logFormats.Length)
            {
                rule.LogFormats.Add(m_logFormats[type]);
            }
            foreach (Guid logId in ProfilesManager.Val(obj, "EventLogsIds", new List<Guid>()))
            {
                string logName = DbStructureInfo.GetLogNameFromId(logId);
                if (!string.IsNullOrEmpty(logName))
                {
                    rule.LogNames.Add(logName);
                }
            }

            rule.Filter = new Filter();
            rule.Filter.Id = obj.Id;
            FiltersSettings.Filter storedFilter = obj.Objs.ContainsKey("Filter") ? FiltersSettings.FiltersSettings.GetFilterForRule(obj.Id) : null;
            if (storedFilter != null)
            {
                rule.Filter.Name = storedFilter.Name;
                rule.Filter.Description = storedFilter.Description;
                foreach (FiltersSettings.FilterLine storedLine in storedFilter.Lines.Lines)
                {
                    FilterLine line = new FilterLine(storedLine.LineLinkOperator);
                    line.OpenedBracketsCount = storedLine.OpenBracketsCount;
                    line.ClosedBracketsCount = storedLine.ClosedBracketsCount;
                    line.NegateResult = storedLine.NotOperator;
                    line.FieldName = storedLine.FieldName;
                    line.FieldOperator = storedLine.FieldOperator;
                    line.FieldType = storedLine.FieldType;
                    line.StringValue = storedLine.Value;
                    line.DisplayValue = storedLine.DisplayValue;
                    rule.Filter.Lines.Add(line);
                }
            }
            return rule;
        }
    }
}
