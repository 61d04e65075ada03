using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using renrorel;
using renrorel.MIBLoading;
using renrorel.SnmpInfo;
using Xunit;

namespace Tests.Renrorel
{
    public class MibImportTests
    {
        private class ProgressForm : Form
        {
            public List<int> Percents = new List<int>();
            public string FailOn;

            public bool ReportProgress(int percent, string message, bool disableCancel)
            {
                if (FailOn != null && message.StartsWith(FailOn))
                    throw new InvalidOperationException(message);
                Percents.Add(percent);
                return false;
            }
        }

        [Fact]
        public void ImportedFolderOfTwoMibsGivesTheObjectsOfBothModules()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mibs");
            using (ProgressForm form = new ProgressForm())
            {
                IntPtr handle = form.Handle;
                KeyValuePair<bool, string> result = new MIBLoader().ImportFolder(folder, form.ReportProgress);

                Assert.True(result.Key, result.Value);
                Assert.Equal(100, form.Percents[form.Percents.Count - 1]);
            }

            SnmpOid tree = SnmpInfoMgr.LoadSnmpInfo();
            Assert.Equal("43.6.1.4.1.64001.1.1", tree.LookupOidByName("alphaCounter").Oid);
            Assert.Equal("43.6.1.4.1.64001.1.2", tree.LookupOidByName("alphaName").Oid);
            Assert.Equal("43.6.1.4.1.64001.2.1", tree.LookupOidByName("betaGauge").Oid);
            Assert.Equal("43.6.1.2.1", tree.LookupOidByName("mib-2").Oid);
            Assert.Equal("betaAlarm", SnmpInfoMgr.LoadSnmpTrapTypes().GetTrapType("43.6.1.4.1.64001", 7).Name);
        }

        [Fact]
        public void ObjectsAfterATextualConventionAreImported()
        {
            int n = new Random().Next(1, int.MaxValue);
            string level = "epsilonLevel" + n;
            string folder = Path.Combine(Path.GetTempPath(), level);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "TEST-EPSILON-MIB.mib"), string.Join("\n",
                "TEST-EPSILON-MIB DEFINITIONS ::= BEGIN",
                "IMPORTS",
                "    OBJECT-TYPE, Integer32, enterprises FROM SNMPv2-SMI",
                "    TEXTUAL-CONVENTION FROM SNMPv2-TC;",
                "EpsilonLevel ::= TEXTUAL-CONVENTION",
                "    STATUS      current",
                "    DESCRIPTION \"A level.\"",
                "    SYNTAX      Integer32 (0..9)",
                "epsilonObjects OBJECT IDENTIFIER ::= { enterprises 64005 }",
                level + " OBJECT-TYPE",
                "    SYNTAX      EpsilonLevel",
                "    MAX-ACCESS  read-only",
                "    STATUS      current",
                "    DESCRIPTION \"The level.\"",
                "    ::= { epsilonObjects " + n + " }",
                "END", ""));
            using (ProgressForm form = new ProgressForm())
            {
                IntPtr handle = form.Handle;
                KeyValuePair<bool, string> result = new MIBLoader().ImportFolder(folder, form.ReportProgress);
                Assert.True(result.Key, result.Value);
            }
            Directory.Delete(folder, true);

            Assert.Equal("43.6.1.4.1.64005." + n, SnmpInfoMgr.LoadSnmpInfo().LookupOidByName(level).Oid);
        }

        [Fact]
        public void MibsThatImportEachOtherAreImported()
        {
            // TEST-ZETA-MIB imports from TEST-ETA-MIB and TEST-THETA-MIB, which both import from it
            int n = new Random().Next(1, int.MaxValue);
            string folder = Path.Combine(Path.GetTempPath(), "zetaEtaTheta" + n);
            Directory.CreateDirectory(folder);
            foreach (string[] mib in new[] { new[] { "zeta", "64006", "eta", "theta" }, new[] { "eta", "64007", "zeta" }, new[] { "theta", "64008", "zeta" } })
                File.WriteAllText(Path.Combine(folder, "TEST-" + mib[0].ToUpperInvariant() + "-MIB.mib"), string.Join("\n",
                    "TEST-" + mib[0].ToUpperInvariant() + "-MIB DEFINITIONS ::= BEGIN",
                    "IMPORTS",
                    "    enterprises FROM SNMPv2-SMI",
                    string.Join("\n", mib.Skip(2).Select(m => "    " + m + "Objects FROM TEST-" + m.ToUpperInvariant() + "-MIB")) + ";",
                    mib[0] + "Objects OBJECT IDENTIFIER ::= { enterprises " + mib[1] + " }",
                    mib[0] + n + " OBJECT IDENTIFIER ::= { " + mib[0] + "Objects " + n + " }",
                    "END", ""));
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>();
            Thread import = new Thread(() => result = new MIBLoader().ImportFolder(folder, null)) { IsBackground = true };
            import.Start();
            Assert.True(import.Join(60000), "the import did not end");
            Directory.Delete(folder, true);

            Assert.True(result.Key, result.Value);
            Assert.Equal("43.6.1.4.1.64006." + n, SnmpInfoMgr.LoadSnmpInfo().LookupOidByName("zeta" + n).Oid);
            Assert.Equal("43.6.1.4.1.64008." + n, SnmpInfoMgr.LoadSnmpInfo().LookupOidByName("theta" + n).Oid);
        }

        [Fact]
        public void FailureWhileParsingTheFilesEndsWithAnError()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mibs");
            using (ProgressForm form = new ProgressForm { FailOn = "Parsing MIB file" })
            {
                IntPtr handle = form.Handle;
                KeyValuePair<bool, string> result = new MIBLoader().ImportFolder(folder, form.ReportProgress);

                Assert.False(result.Key, result.Value);
            }
        }

        [Fact]
        public void FolderWithAMibOfAMissingImportEndsWithAnErrorNamingTheFile()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mibs", "Bad");
            using (ProgressForm form = new ProgressForm())
            {
                IntPtr handle = form.Handle;
                KeyValuePair<bool, string> result = new MIBLoader().ImportFolder(folder, form.ReportProgress);

                Assert.False(result.Key);
                Assert.Contains("TEST-GAMMA-MIB.mib", result.Value);
                Assert.Contains("'TEST-DELTA-MIB'", result.Value);
            }
        }
    }
}
