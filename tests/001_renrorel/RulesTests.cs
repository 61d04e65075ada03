using System;
using System.Collections.Generic;
using System.Linq;
using NSESMSettings.NSProcessing.NSActionProfiles;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.ESMSettings.Data;
using renrorel.ProfilesSettings;
using renrorel.RulesConfig;
using renrorel.RulesSettings;
using Xunit;

namespace Tests.Renrorel
{
    public class RulesTests
    {
        private static Profile AddRuleSet(ProfilesManager profiles, DObj folder, string name, int priority, ProfileType type)
        {
            Profile ruleSet = new Profile { Id = Guid.NewGuid(), Name = name, Priority = priority, Type = type };
            profiles.UpdateProfile(ruleSet, folder.Id);
            return ruleSet;
        }

        [Fact]
        public void RulesOfAComputersRuleSetsComeInFolderRuleSetAndRulePriorityOrder()
        {
            DObj windows = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Windows");
            string firstKey = Guid.NewGuid().ToString(), secondKey = Guid.NewGuid().ToString();
            DObj first = windows.LookupOrCreateTLObjectByName(firstKey), second = windows.LookupOrCreateTLObjectByName(secondKey);
            ProfilesManager profiles = new ProfilesManager();
            profiles.UpdateProfileFolder(new ProfileFolder { Id = first.Id, Name = "First", Priority = -20 });
            profiles.UpdateProfileFolder(new ProfileFolder { Id = second.Id, Name = "Second", Priority = -10 });
            Profile late = AddRuleSet(profiles, second, "Late", 1, ProfileType.WindowsEvents);
            Profile early = AddRuleSet(profiles, first, "Early", 2, ProfileType.WindowsEvents);
            // found by name below among all the rule sets of the store: a name of its own
            string syslogName = "Syslog only " + Guid.NewGuid().ToString("N");
            Profile syslog = AddRuleSet(profiles, first, syslogName, 1, ProfileType.SyslogEvents);

            RulesManager rules = new RulesManager();
            rules.AddRule(new RuleInfo { Name = "b.second", ProfileId = early.Id, Enabled = true, Priority = 2 });
            rules.AddRule(new RuleInfo { Name = "a first", ProfileId = early.Id, Enabled = true, Priority = 1, Description = "logons" });
            rules.AddRule(new RuleInfo { Name = "disabled", ProfileId = early.Id, Enabled = false, Priority = 3 });
            rules.AddRule(new RuleInfo { Name = "last", ProfileId = late.Id, Enabled = true, Priority = 1 });
            rules.AddRule(new RuleInfo { Name = "syslog rule", ProfileId = syslog.Id, Enabled = true, Priority = 1 });

            ComputersManager computers = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = "Rules group " + Guid.NewGuid().ToString("N"), Profiles = new List<Guid> { late.Id, syslog.Id, early.Id } };
            computers.AddGroup(group);
            string computerName = "rules-" + Guid.NewGuid().ToString("N");
            computers.AddComputer(new ComputerInfo { Name = computerName, GroupId = group.Id, WindowsEventsInheritSettings = true });
            try
            {
                Assert.Equal(new[] { "a first", "b.second", "disabled" }, rules.GetRulesForProfile(early.Id).Select(r => r.Name));
                Assert.Equal(3, rules.GetMaxPriorityForProfile(early.Id));
                Assert.Equal(new[] { "a first", "b.second", "last" }, rules.GetRulesForComputer(computerName, RuleType.WindowsEvents).Select(r => r.Name));
                Assert.Equal(new[] { "Early", syslogName }, profiles.GetProfiles(first.Id).Select(p => p.Name).OrderBy(n => n));
                Assert.Equal(syslog.Id, profiles.GetProfileByName(syslogName.ToUpperInvariant(), ProfileType.SyslogEvents).Id);

                RuleInfo rule = rules.GetRulesForProfile(early.Id)[0];
                rule.Name = "renamed";
                rules.UpdateRule(rule);
                Assert.Equal("logons", rules.GetRuleById(rule.Id).Description);
                rules.DuplicateRule(early.Id, rule, "copy");
                rules.MoveRule(rule.Id, late.Id);
                rules.DeleteRule(rules.GetRulesForProfile(early.Id).Single(r => r.Name == "disabled"));
                Assert.Equal(new[] { "b.second", "copy" }, rules.GetRulesForProfile(early.Id).Select(r => r.Name).OrderBy(n => n));
                Assert.Equal(new[] { "last", "renamed" }, rules.GetRulesForProfile(late.Id).Select(r => r.Name).OrderBy(n => n));
                Assert.Equal("First\\Early", RulesConfig.GetFullFolderName(early.Id));
            }
            finally
            {
                computers.DeleteGroup(group.Id);
                // deleted as the program deletes, so that the settings store saves the removal
                windows.DeleteObjectById(first.Id);
                windows.DeleteObjectById(second.Id);
            }
        }

        [Fact]
        public void ARuleIsKeptWhenItsNewNameOrItsDestinationIsTaken()
        {
            DObj folder = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Windows").LookupOrCreateTLObjectByName(Guid.NewGuid().ToString());
            ProfilesManager profiles = new ProfilesManager();
            Profile source = AddRuleSet(profiles, folder, "Source", 1, ProfileType.WindowsEvents);
            Profile destination = AddRuleSet(profiles, folder, "Destination", 2, ProfileType.WindowsEvents);
            string p = Guid.NewGuid().ToString("N");
            RulesManager rules = new RulesManager();
            rules.AddRule(new RuleInfo { Name = p + "a.b", ProfileId = source.Id, Enabled = true, Priority = 1 });
            rules.AddRule(new RuleInfo { Name = p + "kept", ProfileId = source.Id, Enabled = true, Priority = 2 });
            rules.AddRule(new RuleInfo { Name = p + "kept", ProfileId = destination.Id, Enabled = true, Priority = 1 });
            try
            {
                // "a-b" is stored under the same key as "a.b"
                Assert.True(rules.CheckIfRuleExists(RuleType.AllTypes, p + "a-b"));
                RuleInfo kept = rules.GetRulesForProfile(source.Id).Single(r => r.Name == p + "kept");
                kept.Name = p + "a.b";
                rules.UpdateRule(kept);
                rules.MoveRule(kept.Id, destination.Id);
                Assert.Equal(new[] { p + "a.b", p + "kept" }, rules.GetRulesForProfile(source.Id).Select(r => r.Name));
                Assert.Single(rules.GetRulesForProfile(destination.Id));
            }
            finally
            {
                folder.Parent.DeleteObjectById(folder.Id);
            }
        }

        [Fact]
        public void RuleTakesTheDefaultActionProfileOfItsClassificationOrItsOwnAndTheDefaultThresholdMode()
        {
            DObj actionProfiles = O_ActionProfiles._DObj;
            DObj high = actionProfiles.LookupOrCreateTLObjectByName(Guid.NewGuid().ToString());
            high["Name"] = "<!High!>";
            high["Archive"] = true;
            DObj custom = actionProfiles.LookupOrCreateTLObjectByName(Guid.NewGuid().ToString());
            custom["Name"] = "Page the operator";
            custom["SendSMSNotification"] = true;

            DObj folder = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Syslog").LookupOrCreateTLObjectByName(Guid.NewGuid().ToString());
            Profile ruleSet = AddRuleSet(new ProfilesManager(), folder, "Actions", 1, ProfileType.SyslogEvents);
            DObj ruleSetObj = ConfigMgr.Settings.LookupObjectById(ruleSet.Id);
            DObj byDefault = ruleSetObj.LookupOrCreateTLObjectByName("by default");
            byDefault["Importance"] = (int)Rule.Classifications.High;
            byDefault["ActionType"] = (int)Rule.ActionTypes.UseDefault;
            DObj own = ruleSetObj.LookupOrCreateTLObjectByName("own");
            own["Priority"] = 1;
            own["ActionType"] = (int)Rule.ActionTypes.UseAProfile;
            own["ActionProfileId"] = custom.Id;
            try
            {
                RuleFolder loaded = new RuleFolder { Id = ruleSet.Id };
                RulesConfig.LoadSingleFolder(ref loaded);
                Rule highRule = loaded.Rules.Single(r => r.Name == "by default");
                Assert.True(highRule.ActionProfile.Archive);
                Assert.Equal("Page the operator", loaded.Rules.Single(r => r.Name == "own").ActionProfile.Name);
                Assert.True(loaded.Rules.Single(r => r.Name == "own").ActionProfile.SendSMSNotification);
                Assert.Equal(new NSESMSettings.NSProcessing.NSRuleSets.C_Rule(ruleSetObj.GetFullName(), "by default").ThresholdMode, highRule.ThresholdMode);
                Assert.Equal(RuleThresholdMode.ThresholdPerOccurence, highRule.ThresholdMode);
            }
            finally
            {
                actionProfiles.DeleteObjectById(high.Id);
                actionProfiles.DeleteObjectById(custom.Id);
                folder.Parent.DeleteObjectById(folder.Id);
            }
        }
    }
}
