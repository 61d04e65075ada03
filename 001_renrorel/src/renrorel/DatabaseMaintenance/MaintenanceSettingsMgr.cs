/*
 * Stores per-job maintenance status and one shared rotation-settings object as XML files under the
 * data folders. Every read, write and existence check waits on one shared mutex first. Load
 * methods return a freshly constructed default object when the file is absent or cannot be read or
 * parsed. Save methods overwrite the whole file. All I/O errors are logged and swallowed, so
 * callers never see an exception.
 */
using System;
using MiscUtils.Sync;
using System.Xml.Serialization;
using System.IO;

namespace renrorel.DatabaseMaintenance
{
    public static class MaintenanceSettingsMgr
    {
        /// <summary>
        /// This one mutex guards both the job status files and the rotation file, so any two calls
        /// in this class are serialized against each other. Each method releases it after its
        /// try/catch, so a logged exception still releases it.
        /// </summary>
        private static SafeMutex m_mutex = new SafeMutex(SafeMutex.JOB_STATUS);

        /// <summary>
        /// The path is the job's Guid plus ".xml", so each job has exactly one status file. A job
        /// that never saved returns a JobStatus with LastRun = MinValue, so WasRuned is false.
        /// </summary>
        public static JobStatus LoadJobStatus(Guid jobId)
        {
            string filePath = Config.DataFolder_OperationalDbMaintenance + String.Format("\\{0}.xml", jobId);
            JobStatus jobStatus = new JobStatus();

            m_mutex.WaitOne();

            try
            {
                if (File.Exists(filePath))
                {
                    jobStatus = Utils.ObjectFromXMLStr<JobStatus>(File.ReadAllText(filePath));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            m_mutex.Release();

            return jobStatus;
        }

        public static void SaveJobStatus(Guid jobId, JobStatus status)
        {
            string filePath = Config.DataFolder_OperationalDbMaintenance + String.Format("\\{0}.xml", jobId);

            m_mutex.WaitOne();

            try
            {
                // Any write failure is only logged, so the caller cannot tell whether the status
                // was stored.
                File.WriteAllText(filePath, Utils.ObjectToXMLStr(status));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            m_mutex.Release();
        }

        public static RotationSettings LoadRotationSettings()
        {
            string filePath = Config.DataFolder + @"\RotationSettings.xml";
            RotationSettings settings = new RotationSettings();

            m_mutex.WaitOne();

            try
            {
                if (File.Exists(filePath))
                {
                    // A missing or corrupt file leaves the default-constructed settings in place.
                    settings = Utils.ObjectFromXMLStr<RotationSettings>(File.ReadAllText(filePath));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            m_mutex.Release();

            return settings;
        }

        public static void SaveRotationSettings(RotationSettings settings)
        {
            string filePath = Config.DataFolder + @"\RotationSettings.xml";

            m_mutex.WaitOne();

            try
            {
                File.WriteAllText(filePath, Utils.ObjectToXMLStr(settings));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            m_mutex.Release();
        }

        public static bool HasStatus(Guid jobId)
        {
            string filePath = Config.DataFolder_OperationalDbMaintenance + String.Format("\\{0}.xml", jobId);
            bool exists = false;

            // Checking under the mutex keeps this from observing a file while a save in this class
            // is writing it.
            m_mutex.WaitOne();
            exists = File.Exists(filePath);
            m_mutex.Release();

            return exists;
        }

    }

    public class JobStatus
    {
        public JobStatus()
        {
            LastRun = DateTime.MinValue;
            LastRunSucceded = false;
            ErrorMessage = "";
        }

        /// <summary>
        /// The constructor sets LastRun to DateTime.MinValue, which marks a job that has never run.
        /// </summary>
        public bool WasRuned
        {
            get
            {
                return LastRun != DateTime.MinValue;
            }
        }

        public bool IsRuningNow
        {
            get
            {
                // A stored IsRuning flag can outlive its process, so the PID is also checked. It
                // counts only if a live process with that id has "esm" in its lower-cased name. A
                // missing process makes GetProcessById throw, and the empty catch turns that into
                // false.
                if (IsRuning)
                {
                    try
                    {
                        //verifica se o processo ainda está em execução
                        System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(PID);
                        if (process.ProcessName.ToLowerInvariant().Contains("esm"))
                            return true;
                    }
                    catch (Exception){}
                }
                return false;
            }
        }

        public DateTime LastRun { get; set; }
        public bool IsRuning { get; set; }
        public bool LastRunSucceded { get; set; }
        public string ErrorMessage { get; set; }
        public int PID { get; set; }
    }
}
