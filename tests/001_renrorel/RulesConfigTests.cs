using System;
using renrorel;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.FiltersSettings;
using renrorel.RulesConfig;
using Xunit;
using FilterLine = renrorel.FiltersSettings.FilterLine;

namespace Tests.Renrorel
{
    public class RulesConfigTests
    {
        [Fact]
        public void RuleSetInAFolderIsNamedWithItsFolderAndLoadsItsRules()
        {
            DObj windows = ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Windows");
            string folderKey = Guid.NewGuid().ToString();
            DObj folder = windows.LookupOrCreateTLObjectByName(folderKey);
            try
            {
                folder["Name"] = "Servers";
                DObj ruleSet = folder.LookupOrCreateTLObjectByName("set");
                ruleSet["Name"] = "Domain controllers";
                DObj ruleObj = ruleSet.LookupOrCreateTLObjectByName("rule");
                ruleObj["Name"] = "Failed logons";
                ruleObj["Importance"] = 3;
                ruleObj["Type"] = 0;
                DObj filterObj = ruleObj.LookupOrCreateTLObjectByName("Filter");
                FilterLineCollection lines = new FilterLineCollection();
                FilterLine stored = new FilterLine();
                stored.FieldName = "event id";
                stored.FieldOperator = FieldOperator.Equal;
                stored.Value = "4625";
                lines.Add(stored);
                FiltersSettings.UpdateLines(lines, filterObj.Id);

                Assert.Equal("Servers\\Domain controllers", RulesConfig.GetFullFolderName(ruleSet.Id));
                Assert.Contains(ruleSet.Id, RulesConfig.CompleteFolderIdsList(new System.Collections.Generic.List<Guid> { folder.Id }));

                RuleFolder loaded = new RuleFolder();
                loaded.Id = ruleSet.Id;
                RulesConfig.LoadSingleFolder(ref loaded);
                Rule rule = Assert.Single(loaded.Rules);
                Assert.Equal(Rule.Classifications.High, rule.Classification);
                Assert.Equal(new[] { "windows" }, rule.LogFormats);
                Assert.Equal("event id EQUAL \"4625\"", rule.Filter.GetDisplayValue());
            }
            finally
            {
                // deleted as the program deletes, so that the settings store saves the removal
                windows.DeleteObjectById(folder.Id);
            }
        }
    }
}
