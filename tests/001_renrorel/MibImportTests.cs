using System;
using System.Collections.Generic;
using System.IO;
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

            public bool ReportProgress(int percent, string message, bool disableCancel)
            {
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
