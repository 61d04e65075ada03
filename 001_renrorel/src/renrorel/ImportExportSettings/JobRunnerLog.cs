/*
 * Keeps a shared log of job runs as a semicolon-separated text file in
 * Config.DataFolder_Operational, one line per run holding time, job id, success flag and message.
 * Every public call first trims the file if it is over the size limit, then does its own work
 * while holding the mutex. The trim and the main step are therefore two separate lock sections.
 * Writers append lines, and readers parse each line back into a JobRunnerLogEntry, logging and
 * skipping lines that fail to parse.
 */
using System;
using MiscUtils.Sync;
using System.Collections.Generic;
using System.IO;

namespace renrorel.ImportExportSettings
{
    public static class JobRunnerLog
    {
        /// <summary>
        /// Guards every read and write of the log file. It is created in the static constructor
        /// under the name SafeMutex.JOB_RUNNER_LOG.
        /// </summary>
        private static SafeMutex m_mutex;
        private static string m_fileName;
        /// <summary>
        /// 102400 bytes. Only the file length on disk is compared, not the number of lines.
        /// </summary>
        private const int MAX_FILE_SIZE = 100 * 1024;
        private const int LINES_AFTER_TRUNCATE = 1000;

        static JobRunnerLog()
        {
            m_mutex = new SafeMutex(SafeMutex.JOB_RUNNER_LOG);
            m_fileName = Config.DataFolder_Operational + @"\JobRunnerLog.csv";
        }

        private static void TruncateLogFile()
        {
            m_mutex.WaitOne();

            try
            {
                if (File.Exists(m_fileName))
                {
                    bool truncate = false;
                    // File.Open with only a mode opens the file for read/write with no sharing, so
                    // this stream is closed before ReadAllLines touches the file.
                    using (FileStream fs = File.Open(m_fileName, FileMode.Open))
                    {
                        if (fs.Length > MAX_FILE_SIZE)
                            truncate = true;

                        fs.Close();
                    }

                    if (truncate)
                    {
                        string[] allLines = File.ReadAllLines(m_fileName);
                        List<string> newLines = new List<string>();
                        // The loop starts at Length - 1 - 1000, so the last 1001 lines are kept:
                        // with 1500 lines it copies indexes 499 to 1499. A file over the size
                        // limit with 1001 lines or fewer starts at 0 and is rewritten with the
                        // same lines.
                        for (int i = Math.Max(0, allLines.Length - 1 - LINES_AFTER_TRUNCATE); i < allLines.Length; i++)
                        {
                            newLines.Add(allLines[i]);
                        }

                        File.WriteAllLines(m_fileName, newLines.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is caught here, so the Release below is still reached and a
                // failed trim only produces a warning.
                LANDETROLog.LogExceptionAsWarning(ex);
            }

            m_mutex.Release();
        }

        public static void AddLogEntry(Guid jobId, bool success, string message)
        {
            // Runs before WaitOne because TruncateLogFile takes and releases the same mutex
            // itself.
            TruncateLogFile();

            m_mutex.WaitOne();

            try
            {
                // Fields are written in the order the readers split them: time, job id, success,
                // message.
                string entry = string.Format("{0};{1};{2};{3}\n", System.DateTime.Now, jobId, success, message);
                File.AppendAllText(m_fileName, entry);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }

            m_mutex.Release();
        }

        public static List<JobRunnerLogEntry> GetLogEntries()
        {
            TruncateLogFile();

            List<JobRunnerLogEntry> res = new List<JobRunnerLogEntry>();

            m_mutex.WaitOne();
            try
            {
                // A missing file yields an empty list rather than an error.
                if (File.Exists(m_fileName))
                {
                    try
                    {
                        using (StreamReader file = File.OpenText(m_fileName))
                        {
                            string line;
                            while ((line = file.ReadLine()) != null)
                            {
                                try
                                {
                                    // Splitting into at most 4 parts keeps any ';' inside the
                                    // message in the fourth part. A line with fewer parts throws
                                    // on indexing and is logged and skipped.
                                    string[] lineComps = line.Split(new char[] { ';' }, 4);
                                    JobRunnerLogEntry entry = new JobRunnerLogEntry();
                                    entry.TimeStamp = DateTime.Parse(lineComps[0]);
                                    entry.JobId = new Guid(lineComps[1]);
                                    entry.Success = bool.Parse(lineComps[2]);
                                    entry.Message = lineComps[3];
                                    res.Add(entry);
                                }
                                catch (Exception ex)
                                {
                                    LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            m_mutex.Release();

            return res;
        }

        public static Dictionary<Guid, JobRunnerLogEntry> GetLatestLogEntries()
        {
            TruncateLogFile();

            Dictionary<Guid, JobRunnerLogEntry> res = new Dictionary<Guid, JobRunnerLogEntry>();

            m_mutex.WaitOne();
            try
            {
                if (File.Exists(m_fileName))
                {
                    try
                    {
                        using (StreamReader file = File.OpenText(m_fileName))
                        {
                            string line;
                            while ((line = file.ReadLine()) != null)
                            {
                                try
                                {
                                    string[] lineComps = line.Split(new char[] { ';' }, 4);
                                    JobRunnerLogEntry entry = new JobRunnerLogEntry();
                                    entry.TimeStamp = DateTime.Parse(lineComps[0]);
                                    entry.JobId = new Guid(lineComps[1]);
                                    entry.Success = bool.Parse(lineComps[2]);
                                    entry.Message = lineComps[3];
                                    // Assigning by key overwrites, so the last line for a job
                                    // wins. With lines for job A at 10:00 (failed) and then 10:05
                                    // (succeeded), the result holds the 10:05 entry.
                                    res[entry.JobId] = entry;
                                }
                                catch (Exception ex)
                                {
                                    LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            m_mutex.Release();

            return res;
        }
    }
}
