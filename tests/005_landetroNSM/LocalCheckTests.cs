using landetro.NSM.CustomProperties;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>The WMI engine's kind that also runs on this machine without WMI, in test mode.</summary>
    public class LocalCheckTests
    {
        [Fact]
        public void CommandLineCheckRunsTheProgramOnThisMachineAndLooksForTheText()
        {
            var check = new CommandLineExecutableOutput_AllProperties().CustomProperties;
            check.TestHostName = "localhost";
            check.FileToRun = "echo";
            check.Parameters = "Reply from the monitored machine";
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.Equal("Reply from the monitored machine\n", outcome.Message);

            check.SuccessType = CommandLineSuccessTypes.NotContainsString;
            Assert.False(TestOutcome.Of(check).Succeeded);
        }
    }
}
