using CmdLineCommon;
using Xunit;

namespace Tests.Report
{
    public class CommandLineTests
    {
        [Fact]
        public void NamedValuesAndBareFlagsAreParsed()
        {
            Params p = new Params(new[] { "/TYPE:status", "/period:ALL TIME", "/options:ERROR", "MESSAGES", "/target:C:\\out dir", "/scheduled" });

            Assert.Equal("status", p.FetchParamValue("type"));
            Assert.Equal("ALL TIME", p.FetchParamValue("period"));
            Assert.Equal("ERROR MESSAGES", p.FetchParamValue("options"));
            Assert.Equal("C:\\out dir", p.FetchParamValue("target"));
            Assert.True(p.HasSimpleParam("scheduled"));
            Assert.False(p.HasParameter("scheduled"));
            Assert.False(p.HasParameter("source"));
            Assert.False(p.HasSimpleParam("type"));
        }

        [Fact]
        public void HelpIsShownWithoutArgumentsOnRequestAndWithEachInvalidValue()
        {
            string target = "/target:" + ReportRun.NewTarget();
            int exitCode;
            Assert.Contains("Syntax:", ReportRun.Run(out exitCode));
            Assert.Contains("Syntax:", ReportRun.Run(out exitCode, "/type:status", "/?"));
            string[][] cases =
            {
                new[] { "Invalid parameter value for /type", "/type:bogus" },
                new[] { "Missing parameter /type", target },
                new[] { "Invalid parameter value for /format", "/type:configuration", "/format:XLS", target },
                new[] { "Missing parameter /period", "/type:status", "/subtype:MESSAGES", target },
                new[] { "Invalid parameter value for /period", "/type:status", "/subtype:MESSAGES", "/period:someday", target },
                new[] { "Ivalid parameter value for /subtype", "/type:status", "/subtype:bogus", "/period:CURRENT", target },
                new[] { "Invalid parameter value for /options", "/type:status", "/subtype:STATS", "/period:CURRENT", "/options:all", target },
            };
            foreach (string[] item in cases)
            {
                string[] args = new string[item.Length - 1];
                System.Array.Copy(item, 1, args, 0, args.Length);
                Assert.Contains(" " + item[0] + " \n Syntax:", ReportRun.Run(out exitCode, args));
            }
        }
    }
}
