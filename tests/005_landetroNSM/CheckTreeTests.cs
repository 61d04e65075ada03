using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using Xunit;

namespace Tests.LandetroNSM
{
    public class CheckTreeTests
    {
        [Fact]
        public void FolderWithTwoChecksIsSavedAndReadBackWithItsKindsAndValues()
        {
            // the file lies in Data beside the library, which the test runner may have copied elsewhere
            Directory.CreateDirectory(PropertiesRoot.DATA_PATH);
            string name = "Mail " + Guid.NewGuid();
            var folder = new FolderAllProperties();
            folder.GeneralPropeties.Name = name;
            folder.ActionEvents.InheritFromParent = false;
            folder.ActionEvents.FailedSeverity = Severity.Alert;
            var pop3 = new POP3MailBox_Properties();
            pop3.GeneralPropeties.FailAfter = 3;
            pop3.CustomProperties.Port = 1110;
            pop3.CustomProperties.TestPassword = "pop3 secret";
            var ping = new Ping_AllProperties();
            ping.CustomProperties.SendCount = 7;
            ping.TargetComputers.SelectedList.Add(Guid.NewGuid());
            folder.AddChildren(pop3);
            folder.AddChildren(ping);
            var root = new PropertiesRoot();
            root.AddChildren(folder);

            root.Save();
            PropertiesRoot read = PropertiesRoot.ServiceInstance;

            var readFolder = Assert.IsType<FolderAllProperties>(Assert.Single(read.Children));
            Assert.Equal(name, readFolder.GeneralPropeties.Name);
            var readPop3 = Assert.IsType<POP3MailBox_Properties>(readFolder.Children[0]);
            Assert.Equal(pop3.Id, readPop3.Id);
            Assert.Equal(3, readPop3.GeneralPropeties.FailAfter);
            Assert.Equal(1110, readPop3.CustomProperties.Port);
            Assert.Equal("pop3 secret", readPop3.CustomProperties.TestPassword);
            var readPing = Assert.IsType<Ping_AllProperties>(read.FindProperties(ping.Id));
            Assert.Equal(7, readPing.CustomProperties.SendCount);
            Assert.Equal(ping.TargetComputers.SelectedList.Single(), readPing.TargetComputers.SelectedList.Single());
            // the check inherits its action events from the folder it was read back under
            Assert.Equal(Severity.Alert, PropertiesRoot.GetActionEvents(readPing).FailedSeverity);
            Assert.DoesNotContain("pop3 secret", File.ReadAllText(Path.Combine(PropertiesRoot.DATA_PATH, "GFINSM_Checks_Properties.xml")));
        }

        [Fact]
        public void TreeWithAPerformanceCounterCheckIsSavedAndReadBack()
        {
            Directory.CreateDirectory(PropertiesRoot.DATA_PATH);
            var counter = new PerformanceCounter_AllProperties();
            counter.CustomProperties.PerformanceCategory = "Processor";
            counter.CustomProperties.Value = 90;
            var root = new PropertiesRoot();
            root.AddChildren(counter);

            root.Save();

            var read = Assert.IsType<PerformanceCounter_AllProperties>(PropertiesRoot.ServiceInstance.FindProperties(counter.Id));
            Assert.Equal("Processor", read.CustomProperties.PerformanceCategory);
            Assert.Equal(90, read.CustomProperties.Value);
        }

        [Fact]
        public void ValidatorsAndRulesGiveTheErrorOfAProperty()
        {
            var general = new GeneralPropeties { Name = " ", FailAfter = 0 };
            IDataErrorInfo errors = general;
            Assert.Equal("A value is required", errors["Name"]);
            Assert.Equal("The value must be at least 1", errors["FailAfter"]);
            Assert.False(general.NoError);

            // RunEveryMinutes is checked only when the events are generated every few minutes
            var actions = new ActionEvents { RunEveryMinutes = 0 };
            Assert.Null(((IDataErrorInfo)actions)["RunEveryMinutes"]);
            actions.RunEvery = ActionEventsRunEvery.RunMultipleTimes;
            Assert.Equal("The value must be at least 1", ((IDataErrorInfo)actions)["RunEveryMinutes"]);
        }
    }
}
