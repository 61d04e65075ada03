using System;
using System.Collections.Generic;
using System.IO;
using renrorel;
using renrorel.ChangeTracking;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.EvtScanStats;
using renrorel.GroupStats;
using renrorel.ServiceState;
using renrorel.TextLogsConfig;
using renrorel.W3CScanStats;
using Xunit;

namespace Tests.Renrorel
{
    public class OperationalStateTests
    {
        private static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void EventLogScanTimesOfAComputerAreKeptInItsFile()
        {
            string computer = NewName("evt");
            new EvtScanStatsManager().SetScanInfosForComputer(computer, new Dictionary<string, ulong> { { "Application", 131ul }, { "System", 7ul } });

            Dictionary<string, ulong> read = new EvtScanStatsManager().GetScanInfosForComputer(computer);
            Assert.Equal(131ul, read["Application"]);
            Assert.Equal(7ul, read["System"]);

            new EvtScanStatsManager().ResetComputerStats(computer);
            Assert.Empty(new EvtScanStatsManager().GetScanInfosForComputer(computer));
        }

        [Fact]
        public void W3CFileReadPositionsOfAComputerAreKeptInItsFile()
        {
            string computer = NewName("w3c");
            W3CFileInfo info = new W3CFileInfo();
            info.FileName = "ex240101.log";
            info.LastDataOffset = 4096;
            info.RecordsCollected = 12;
            new W3CScanStatsManager().SetFileInfosForComputer(computer, new List<W3CFileInfo> { info });

            W3CFileInfo read = new W3CScanStatsManager().GetFileInfosForComputer(computer)[0];
            Assert.Equal("ex240101.log", read.FileName);
            Assert.Equal(4096, read.LastDataOffset);
            Assert.Equal(12, read.RecordsCollected);
        }

        [Fact]
        public void TextLogFilesOfAMachineAreKeptInItsFileAndReplacedOnSave()
        {
            string machine = NewName("txt");
            TextLogFile file = new TextLogFile();
            file.Name = "App.LOG";
            file.LastPosition = 10;
            TextLogFilesMgr.SaveFilesForMachine(machine, new List<TextLogFile> { file });
            file.LastPosition = 20;
            TextLogFilesMgr.SaveFilesForMachine(machine, new List<TextLogFile> { file });

            Dictionary<string, TextLogFile> read = TextLogFilesMgr.ToDictionary(TextLogFilesMgr.LoadFilesForMachine(machine));
            Assert.Equal(20, read["app.log"].LastPosition);
            Assert.False(File.Exists(Config.DataFolder_OperationalTextLogScanData + "\\" + machine + ".tmp"));
        }

        [Fact]
        public void NextScanDatesOfGroupsAreKeptInTheGroupsFile()
        {
            string group = NewName("group");
            DateTime next = new DateTime(2030, 1, 2, 3, 4, 5);
            Dictionary<string, DateTime> infos = new GroupStatsMgr().GetGroupInfos();
            infos[group] = next;
            new GroupStatsMgr().SetGroupInfos(infos);

            Assert.Equal(next, new GroupStatsMgr().GetGroupInfos()[group]);
        }

        [Fact]
        public void LastAuditTimeAndDigestDateAreKeptInTheServiceState()
        {
            Guid source = Guid.NewGuid();
            DateTime audit = new DateTime(2024, 3, 4, 5, 6, 7);
            Assert.Equal(DateTime.MinValue, ServiceStateVars.GetLastAuditTime(source));
            ServiceStateVars.LastDigestDate = audit.AddDays(1);
            ConfigMgr.FlushSettings();
            ServiceStateVars.SetLastAuditTime(source, audit);
            ConfigMgr.FlushSettings();

            Assert.Equal(audit, ServiceStateVars.GetLastAuditTime(source));
            Assert.Equal(audit.AddDays(1), ServiceStateVars.LastDigestDate);
            // a new load of the settings reads the changed time
            DObj saved = new SettingsStorage(Config.DataFolder_Settings).LookupObjectByName("ESM Service State.ServiceStateVars.LastAuditTime");
            Assert.Equal(audit, (DateTime)saved[source.ToString()]);
        }

        [Fact]
        public void ChangeOfAFileIsRecordedInTheChangeTrackingFile()
        {
            string name = NewName("cfg");
            DateTime before = DateTime.Now;
            ChangeInfoMgr.MarkAsChanged(name, ChangeType.CfgFileAltered);

            DateTime changed = ChangeInfoMgr.GetLastChangeDate(name, ChangeType.CfgFileAltered);
            Assert.InRange(changed, before, DateTime.Now);
            Assert.Contains(name, File.ReadAllText(Config.DataFolder_Operational + "\\changeTracking.xml"));
        }
    }
}
