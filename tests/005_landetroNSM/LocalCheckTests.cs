using landetro.NSM.CustomProperties;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>Kinds that also run on this machine itself, in test mode: the WMI engine's command line and the performance counter.</summary>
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

        [Fact]
        public void PerformanceCounterCheckComparesARateCounterOverASecond()
        {
            // a rate counter's first read is always 0; this machine is never wholly idle for a second
            var check = new PerformanceCounter_AllProperties().CustomProperties;
            check.TestHostName = ".";
            check.PerformanceCategory = "Processor";
            check.PerformanceCounter = "% Processor Time";
            check.Operator = Equality_Operators.GreaterThan;
            check.Value = 0;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
        }
    }
}
