using System;
using System.IO;
using System.Linq;
using NSESMSettings.NSDatabaseOperations;
using renrorel;
using renrorel.DatabaseMaintenance;
using renrorel.FilteringConfig;
using renrorel.ImportExportSettings;
using renrorel.ServiceState;
using Xunit;

namespace Tests.Renrorel
{
    public class ImportExportTests
    {
        [Fact]
        public void JobsAreAddedInPriorityOrderWithTheirFiltersAndEncryptedPasswordsUpdatedAndDeleted()
        {
            int priority = ImpExpSettingsMgr.GetMaxPriority();
            int operations = O_DatabaseOperations._DObj.Objs.Count;
            string path = "export " + Guid.NewGuid().ToString("N");
            ImportExportJob late = new ImportExportJob { Path = path, Priority = priority + 2, SqlPassword = "sa secret", Enabled = true };
            late.Filter.Lines.Add(new FilterLine { FieldName = "event id", FieldOperator = FieldOperator.Equal, StringValue = "4625" });
            ImpExpSettingsMgr.AddJob(late);
            ImpExpSettingsMgr.AddJob(new ImportExportJob { Path = path, Priority = priority + 1 });

            ImportExportJob[] jobs = ImpExpSettingsMgr.GetJobs().Where(j => j.Path == path).ToArray();
            Assert.Equal(new[] { priority + 1, priority + 2 }, jobs.Select(j => j.Priority));
            Assert.Equal(operations, O_DatabaseOperations._DObj.Objs.Count);
            ImportExportJob back = jobs[1];
            Assert.Equal("sa secret", back.SqlPassword);
            Assert.NotEqual("sa secret", (string)new C_ImpExpJobInfo(back.Name)._DObj["SqlPassword"]);
            Assert.Equal("event id EQUAL \"4625\"", back.Filter.GetDisplayValue());
            Assert.True(back.Enabled);

            back.Priority = priority;
            ImpExpSettingsMgr.UpdateJob(back);
            Assert.Equal(back.Id, ImpExpSettingsMgr.GetJobs().First(j => j.Path == path).Id);
            foreach (ImportExportJob job in jobs)
                ImpExpSettingsMgr.DeleteJob(job);
            Assert.DoesNotContain(ImpExpSettingsMgr.GetJobs(), j => j.Path == path);
        }

        [Fact]
        public void LastRunIsForgottenWhenTheScheduleStartsAnew()
        {
            DateTime lastRun = new DateTime(2024, 3, 1, 2, 0, 0);
            DateTime first = DbOpsStateVars.LastRun;
            DbOpsStateVars.LastRun = lastRun;
            Assert.Equal(lastRun, DbOpsStateVars.LastRun);

            ImpExpSettingsMgr.Schedule.StartDate = ImpExpSettingsMgr.Schedule.StartDate.AddHours(1);
            ImpExpSettingsMgr.CommitChanges();
            Assert.Equal(DateTime.MinValue, DbOpsStateVars.LastRun);
            DbOpsStateVars.LastRunState = 2;
            Assert.Equal(2, DbOpsStateVars.LastRunState);
        }

        [Fact]
        public void JobRunnerLogGivesEachJobsLatestEntryAndKeepsItsLastLinesOnceTooLong()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            JobRunnerLog.AddLogEntry(first, false, "source database not found");
            JobRunnerLog.AddLogEntry(second, true, "12 events exported");
            JobRunnerLog.AddLogEntry(first, true, "3 events imported");

            JobRunnerLogEntry latest = JobRunnerLog.GetLatestLogEntries()[first];
            Assert.True(latest.Success);
            Assert.Equal("3 events imported", latest.Message);
            Assert.Equal(2, JobRunnerLog.GetLogEntries().Count(e => e.JobId == first));

            string file = Path.Combine(Config.DataFolder, "Operational", "JobRunnerLog.csv");
            File.AppendAllText(file, string.Concat(Enumerable.Repeat(string.Format("{0};{1};True;filler line of the log\n", DateTime.Now, Guid.NewGuid()), 2000)));
            JobRunnerLog.AddLogEntry(second, false, "disk full");
            Assert.Equal(1002, JobRunnerLog.GetLogEntries().Count);
            Assert.Equal("disk full", JobRunnerLog.GetLatestLogEntries()[second].Message);
        }

        [Fact]
        public void JobRunnerLogKeepsAMessageWithSemicolons()
        {
            Guid job = Guid.NewGuid();
            JobRunnerLog.AddLogEntry(job, true, "3 events imported; 1 skipped");
            Assert.Equal("3 events imported; 1 skipped", JobRunnerLog.GetLatestLogEntries()[job].Message);
            Assert.Equal("3 events imported; 1 skipped", JobRunnerLog.GetLogEntries().Single(e => e.JobId == job).Message);
        }

        [Fact]
        public void MaintenanceJobStatusAndRotationSettingsAreKept()
        {
            Guid job = Guid.NewGuid();
            Assert.False(MaintenanceSettingsMgr.HasStatus(job));
            Assert.False(MaintenanceSettingsMgr.LoadJobStatus(job).WasRuned);
            DateTime run = new DateTime(2024, 5, 1, 3, 0, 0);
            MaintenanceSettingsMgr.SaveJobStatus(job, new JobStatus { LastRun = run, LastRunSucceded = true, ErrorMessage = "" });
            Assert.True(MaintenanceSettingsMgr.HasStatus(job));
            Assert.Equal(run, MaintenanceSettingsMgr.LoadJobStatus(job).LastRun);

            MaintenanceSettingsMgr.SaveRotationSettings(new RotationSettings { Enabled = true, RotateOnRecordLimit = true, RecordLimit = 1000000, Databases = 3 });
            RotationSettings rotation = MaintenanceSettingsMgr.LoadRotationSettings();
            Assert.True(rotation.RotateOnRecordLimit);
            Assert.Equal(1000000, rotation.RecordLimit);
            Assert.Equal(3, rotation.Databases);
        }
    }
}
