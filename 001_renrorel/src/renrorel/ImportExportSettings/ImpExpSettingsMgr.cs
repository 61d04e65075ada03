/*
 * Gives static access to the import/export settings. The instance id and enabled flag pass
 * straight through to the settings store, jobs are kept as child DObj entries of O_ImpExpJobs, and
 * a schedule is cached in memory. LoadJob turns a stored job object into an ImportExportJob and
 * SaveJob does the reverse, with AddJob, UpdateJob and GetJobs built on those two. The Schedule
 * getter loads the schedule on first use; ReloadData clears the cache and CommitChanges writes the
 * cached schedule back. Most public methods catch and log exceptions, so callers get defaults or
 * partial results rather than errors.
 */
using System;
using System.Collections.Generic;
using renrorel.ESMSettings.Data;
using NS = NSESMSettings;
using renrorel.DatabaseMaintenance;
using NSESMSettings.NSDatabaseOperations;
using EncryptionModule;
using NSESMSettings.NSAdvancedSettings.NSImportExport;
using renrorel.FilteringConfig;
using System.Windows.Forms;
using renrorel.ServiceState;

namespace renrorel.ImportExportSettings
{
    /// <summary>
    /// Provides access to the Import Export Settings
    /// </summary>
    public static class ImpExpSettingsMgr
    {
        /// <summary>
        /// Cached schedule; null means not loaded, and the Schedule getter fills it on the next
        /// read.
        /// </summary>
        static private Schedule m_schedule;

        /// <summary>
        /// Runs ReloadData, which only logs and clears the cache, so no stored data is read until
        /// the Schedule getter is used.
        /// </summary>
        static ImpExpSettingsMgr()
        {
            ReloadData();
        }

        public static string EsmInstanceId
        {
            get
            {
                return NS.NSAdvancedSettings.NSImportExport.O_ImportExport.EsmInstanceId;
            }
            set
            {
                NS.NSAdvancedSettings.NSImportExport.O_ImportExport.EsmInstanceId = value;
            }
        }

        /// <summary>
        /// Scans every stored job's Priority and returns the largest, starting from 0. An empty job
        /// list, or one with only negative priorities, gives 0; priorities 3, 7 and 5 give 7. If
        /// reading or casting a Priority throws, the error is logged and the largest value seen
        /// before it is returned.
        /// </summary>
        public static int GetMaxPriority()
        {
            int maxPriority = 0;
            try
            {
                foreach (DObj db in O_ImpExpJobs._DObj.Objs.Values)
                {
                    if ((int)db["Priority"] > maxPriority)
                    {
                        maxPriority = (int)db["Priority"];
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
            return maxPriority;
        }

        /// <summary>
        /// This is the place where we load and sort jobs.
        /// </summary>
        public static List<ImportExportJob> GetJobs()
        {
            // Builds the list by insertion sort on Priority, lowest first. Each loaded job goes in
            // front of the first entry with a strictly higher priority, so equal priorities keep
            // the store's enumeration order. Example with 5, 2, 5, 1: [5], then [2, 5], then [2,
            // 5, 5] with the second 5 last, then [1, 2, 5, 5].
            List<ImportExportJob> list = new List<ImportExportJob>();
            try
            {
                foreach (string dbName in O_ImpExpJobs._DObj.Objs.Keys)
                {
                    C_ImpExpJobInfo jobInfo = new C_ImpExpJobInfo(dbName);
                    ImportExportJob job = LoadJob(jobInfo);
                    bool added = false;

                    for(int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Priority > job.Priority)
                        {
                            list.Insert(i, job);
                            added = true;
                            break;
                        }
                    }

                    // No entry had a higher priority, so the job belongs at the end; this also
                    // covers the first job, when the list is empty.
                    if (!added)
                    {
                        list.Add(job);
                    }
                }
            }
            catch (Exception e)
            {
                // If an exception escapes, the jobs gathered so far are still returned in sorted
                // order.
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }

            return list;
        }

        public static void AddJob(ImportExportJob job)
        {
            try
            {
                // The new object is registered under its own Id string and given that same string
                // as its Name, which is the key DeleteJob removes by and UpdateJob looks up. Its
                // Parent is linked before C_ImpExpJobInfo is built from the name.
                DObj jobObj = new DObj();
                O_ImpExpJobs._DObj.Objs.Add(jobObj.Id.ToString(), jobObj);
                jobObj.Name = jobObj.Id.ToString();
                jobObj.Parent = O_ImpExpJobs._DObj;
                C_ImpExpJobInfo jobInfo = new C_ImpExpJobInfo(jobObj.Name);
                // The job passed in does not receive the new Id or Name here; LoadJob sets both
                // when the job is read back through GetJobs, and DeleteJob and UpdateJob rely on
                // that Name.
                SaveJob(job, jobInfo);
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
        }

        public static void DeleteJob(ImportExportJob job)
        {
            try
            {
                // Removal is keyed by job.Name, so the job must carry the Name LoadJob gave it.
                // IsModified is set on the collection object here, whereas SaveJob sets it on the
                // job object.
                O_ImpExpJobs._DObj.Objs.Remove(job.Name);
                O_ImpExpJobs._DObj.IsModified = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
        }


        public static void UpdateJob(ImportExportJob job)
        {
            try
            {
                // Finds the stored object by job.Name, so job must carry the Name that LoadJob
                // gave it; SaveJob then rewrites every field.
                C_ImpExpJobInfo jobInfo = new C_ImpExpJobInfo(job.Name);

                SaveJob(job, jobInfo);
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }

        }

        public static bool ImportExportEnabled
        {
            get
            {
                // The flag is stored as text. A missing or empty value counts as enabled and is
                // written back as "true"; otherwise only the exact string "true" gives true, so
                // "True" or "1" reads as false.
                string val = NS.NSAdvancedSettings.NSImportExport.O_ImportExport.Enabled;
                if (string.IsNullOrEmpty(val))
                {
                    val = "true";
                    NS.NSAdvancedSettings.NSImportExport.O_ImportExport.Enabled = val;
                }
                if (val == "true")
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Writes lowercase text so the getter's exact match on "true" holds.
                NS.NSAdvancedSettings.NSImportExport.O_ImportExport.Enabled = value ? "true" : "false";
            }
        }

        public static void ReloadData()
        {
            LANDETROLog.LogInfo("Reload data called.");
            // Only drops the cache; the next Schedule read fetches the stored values again, and
            // any unsaved assignment to Schedule is lost.
            m_schedule = null;
        }

        static public Schedule Schedule
        {
            get
            {
                LANDETROLog.LogInfo("Getting maintenance schedule.");
                if (m_schedule == null)
                {
                    m_schedule = fetchSchedule();
                    LANDETROLog.LogInfo("Start date is {0} and time frame is: {1}", m_schedule.StartDate, m_schedule.TimeFrame);
                }

                return m_schedule;
            }
            set
            {
                // Replaces the cached schedule only; nothing reaches the store until
                // CommitChanges.
                m_schedule = value;
            }
        }

        public static void CommitChanges()
        {
            LANDETROLog.LogInfo("Commiting changes");
            // Writes only the cached schedule, so Schedule should be read or assigned first; with
            // an empty cache, the exception raised in SaveSchedule is logged and nothing is
            // stored.
            SaveSchedule(m_schedule);
        }

        private static void SaveSchedule(Schedule schedule)
        {
            try
            {
                LANDETROLog.LogInfo("Saving schedule");
                // Uses the same "schedule" child object that fetchSchedule reads; the three values
                // written here are exactly the three keys fetchSchedule requires.
                DObj scheduleObj = O_ImportExport._DObj.LookupOrCreateObjectByName("schedule");
                scheduleObj["StartDate"] = schedule.StartDate;
                scheduleObj["Interval"] = schedule.Interval;
                scheduleObj["TimeFrame"] = schedule.TimeFrame;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        private static Schedule fetchSchedule()
        {
            Schedule schedule = null;
            try
            {
                LANDETROLog.LogInfo("Fetching schedule.");
                schedule = new Schedule();
                DObj scheduleObj = O_ImportExport._DObj.LookupOrCreateObjectByName("schedule");
                // All three keys must be present. If any is missing, for example StartDate and
                // Interval stored but no TimeFrame, the stored values are ignored and the defaults
                // of a new Schedule are saved over them, so later fetches find a complete set.
                if (scheduleObj.Vals.ContainsKey("StartDate") && scheduleObj.Vals.ContainsKey("Interval") && scheduleObj.Vals.ContainsKey("TimeFrame"))
                {
                    // The casts here must match the types SaveSchedule wrote. A failing cast
                    // throws before any field is assigned, so a default Schedule is returned after
                    // the exception is logged.
                    LANDETROLog.LogInfo("Loading new values: {0}, {1}, {2}", (DateTime)scheduleObj["StartDate"], (int)scheduleObj["Interval"], (string)scheduleObj["TimeFrame"]);
                    DateTime date = (DateTime)scheduleObj["StartDate"];
                    schedule.StartDate = date;
                    schedule.Interval = (int)scheduleObj["Interval"];
                    schedule.TimeFrame = (string)scheduleObj["TimeFrame"];

                }
                else
                {
                    SaveSchedule(schedule);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return schedule;
        }

        /// <summary>
        /// Copies each stored value onto a new ImportExportJob only when its key exists, so missing
        /// keys leave ImportExportJob's defaults. Passwords are decrypted and the two enums are
        /// read back from int, matching SaveJob. If a cast or decryption throws, the fields read
        /// before it are kept, the rest stay default, and the partly filled job is returned after
        /// logging.
        /// </summary>
        public static ImportExportJob LoadJob(C_ImpExpJobInfo jobInfo)
        {
            ImportExportJob job = new ImportExportJob();

            try
            {
                // Id and Name come from the stored object itself, not from its values; Name is
                // what UpdateJob and DeleteJob use to find it again.
                job.Id = jobInfo._DObj.Id;
                job.Name = jobInfo._DObj.Name;
                if (jobInfo._DObj.Vals.ContainsKey("AnonPassword1"))
                {
                    job.AnonPassword1 = Encrypter.Decrypt((string)jobInfo._DObj["AnonPassword1"]);
                }
                if (jobInfo._DObj.Vals.ContainsKey("AnonPassword2"))
                {
                    job.AnonPassword2 = Encrypter.Decrypt((string)jobInfo._DObj["AnonPassword2"]);
                }
                if (jobInfo._DObj.Vals.ContainsKey("DBAuthenticationType"))
                {
                    job.DBAuthenticationType = (ImportExportJob.AuthenticationType)(int)jobInfo._DObj["DBAuthenticationType"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("DeAnonymize"))
                {
                    job.DeAnonymize = (bool)jobInfo._DObj["DeAnonymize"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("Decrypt"))
                {
                    job.Decrypt = (bool)jobInfo._DObj["Decrypt"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("DestinationDLibName"))
                {
                    job.DestinationDLibName = (string)jobInfo._DObj["DestinationDLibName"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("DestinationPassword"))
                {
                    job.DestinationPassword = Encrypter.Decrypt((string)jobInfo._DObj["DestinationPassword"]);
                }
                if (jobInfo._DObj.Vals.ContainsKey("DestinationPath"))
                {
                    job.DestinationPath = (string)jobInfo._DObj["DestinationPath"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("HasMarkAsDeletedEnabled"))
                {
                    job.HasMarkAsDeletedEnabled = (bool)jobInfo._DObj["HasMarkAsDeletedEnabled"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("IsDestinationDBMain"))
                {
                    job.IsDestinationDBMain = (bool)jobInfo._DObj["IsDestinationDBMain"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("IsSourceDBMain"))
                {
                    job.IsSourceDBMain = (bool)jobInfo._DObj["IsSourceDBMain"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("DLibName"))
                {
                    job.DLibName = (string)jobInfo._DObj["DLibName"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("Password"))
                {
                    job.Password = Encrypter.Decrypt((string)jobInfo._DObj["Password"]);
                }
                if (jobInfo._DObj.Vals.ContainsKey("Path"))
                {
                    job.Path = (string)jobInfo._DObj["Path"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("SqlDatabaseName"))
                {
                    job.SqlDatabaseName = (string)jobInfo._DObj["SqlDatabaseName"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("SqlPassword"))
                {
                    job.SqlPassword = Encrypter.Decrypt((string)jobInfo._DObj["SqlPassword"]);
                }
                if (jobInfo._DObj.Vals.ContainsKey("SqlServerName"))
                {
                    job.SqlServerName = (string)jobInfo._DObj["SqlServerName"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("SqlUserName"))
                {
                    job.SqlUserName = (string)jobInfo._DObj["SqlUserName"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("Priority"))
                {
                    job.Priority = (int)jobInfo._DObj["Priority"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("Enabled"))
                {
                    job.Enabled = (bool)jobInfo._DObj["Enabled"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("TimeAmount"))
                {
                    job.TimeAmount = (int)jobInfo._DObj["TimeAmount"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("Occurrence"))
                {
                    job.Occurrence = (string)jobInfo._DObj["Occurrence"];
                }
                if (jobInfo._DObj.Vals.ContainsKey("ImpExpJobType"))
                {
                    job.Type = (ImportExportJob.JobType)(int)jobInfo._DObj["ImpExpJobType"];
                }
                // Filters are child objects in Objs rather than entries in Vals, and
                // FilteringConfig parses them.
                if (jobInfo._DObj.Objs.ContainsKey("PeriodFilter"))
                {
                    job.PeriodFilter = FilteringConfig.FilteringConfig.LoadFilterFromObj(jobInfo._DObj.Objs["PeriodFilter"]);
                }
                if (jobInfo._DObj.Objs.ContainsKey("Filter"))
                {
                    job.Filter = FilteringConfig.FilteringConfig.LoadFilterFromObj(jobInfo._DObj.Objs["Filter"]);
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return job;
        }

        /// <summary>
        /// Writes every job field into the stored object, encrypting the five password fields and
        /// storing both enums as int so LoadJob's casts match. Id and Name are not written; they
        /// belong to the stored object. This method catches nothing itself, so any failure surfaces
        /// in the handlers of AddJob or UpdateJob.
        /// </summary>
        public static void SaveJob(ImportExportJob job, C_ImpExpJobInfo jobInfo)
        {
            jobInfo._DObj["AnonPassword1"] = Encrypter.Encrypt(job.AnonPassword1);
            jobInfo._DObj["AnonPassword2"] = Encrypter.Encrypt(job.AnonPassword2);
            jobInfo._DObj["DBAuthenticationType"] = (int)job.DBAuthenticationType;
            jobInfo._DObj["DeAnonymize"] = job.DeAnonymize;
            jobInfo._DObj["Decrypt"] = job.Decrypt;
            jobInfo._DObj["DestinationDLibName"] = job.DestinationDLibName;
            jobInfo._DObj["DestinationPassword"] = Encrypter.Encrypt(job.DestinationPassword);
            jobInfo._DObj["DestinationPath"] = job.DestinationPath;
            jobInfo._DObj["HasMarkAsDeletedEnabled"] = job.HasMarkAsDeletedEnabled;
            jobInfo._DObj["IsDestinationDBMain"] = job.IsDestinationDBMain;
            jobInfo._DObj["IsSourceDBMain"] = job.IsSourceDBMain;
            jobInfo._DObj["DLibName"] = job.DLibName;
            jobInfo._DObj["Password"] = Encrypter.Encrypt(job.Password);
            jobInfo._DObj["Path"] = job.Path;
            jobInfo._DObj["SqlDatabaseName"] = job.SqlDatabaseName;
            jobInfo._DObj["SqlPassword"] = Encrypter.Encrypt(job.SqlPassword);
            jobInfo._DObj["SqlServerName"] = job.SqlServerName;
            jobInfo._DObj["SqlUserName"] = job.SqlUserName;
            jobInfo._DObj["Priority"] = job.Priority;
            jobInfo._DObj["Enabled"] = job.Enabled;
            jobInfo._DObj["ImpExpJobType"] = (int)job.Type;
            jobInfo._DObj["TimeAmount"] = job.TimeAmount;
            jobInfo._DObj["Occurrence"] = job.Occurrence;

            // Filter child objects are found or created under the names LoadJob looks for in Objs,
            // then filled by FilteringConfig.
            DObj periodFilterObj = jobInfo._DObj.LookupOrCreateTLObjectByName("PeriodFilter");
            FilteringConfig.FilteringConfig.SaveFilterToObj(job.PeriodFilter, periodFilterObj);

            DObj filterObj = jobInfo._DObj.LookupOrCreateTLObjectByName("Filter");
            FilteringConfig.FilteringConfig.SaveFilterToObj(job.Filter, filterObj);

            jobInfo._DObj.IsModified = true;
        }
    }
}
