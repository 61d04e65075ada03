/*
 * Keeps a list of ChangeInfo entries, each an object name plus a change type with a time stamp, in
 * an XML file shared through a named cross-process mutex. It also watches the write time of the
 * configuration database file. MarkAsChanged and GetLastChangeDate each take the mutex and reload
 * the list when the file's write time is newer than the one recorded. They then read or update the
 * list and write it back. The static constructor loads the file once under the same mutex, so the
 * list holds the file's contents before any public member runs. The database check only compares
 * write times and touches no shared file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace renrorel.ChangeTracking
{
    public static class ChangeInfoMgr
    {
        /// <summary>
        /// Baseline write time of the configuration database; ConfigDatabaseChanged compares the
        /// live write time against it, and ResetDatabaseChange moves it forward.
        /// </summary>
        private static DateTime m_dbTimeStamp;
        private static string m_dbPath;

        private static string m_tcfName;
        /// <summary>
        /// Write time of the change file as seen at startup. When the file is missing then, the
        /// current time is used instead, so a file created later counts as changed once its write
        /// time passes this value.
        /// </summary>
        private static DateTime m_tcfTimeStamp;

        private static List<ChangeInfo> m_changeInfoList;
        /// <summary>
        /// Named mutex shared by every process that opens the same name; it guards both the
        /// in-memory list and the change file.
        /// </summary>
        private static MutexEx m_mutex;

        static ChangeInfoMgr()
        {
            m_dbPath = Config.ConfigDbPath;
            m_dbTimeStamp = File.GetLastWriteTime(m_dbPath);

            m_tcfName = Config.DataFolder_Operational + @"\changeTracking.xml";
            if (File.Exists(m_tcfName))
            {
                m_tcfTimeStamp = File.GetLastWriteTime(m_tcfName);
            }
            else
            {
                m_tcfTimeStamp = DateTime.Now;
            }
            m_changeInfoList = new List<ChangeInfo>();
            m_mutex = new MutexEx("EventsManager_CRMI_CHANGE-TRACK-FILE_{7ADC6677-1BCC-4d2a-9C15-FEF87032378E}");
            m_mutex.WaitOne();
            loadChangesFromFile();
            m_mutex.ReleaseMutex();
        }
        /// <summary>
        /// Stays true after any later write to the database file until ResetDatabaseChange moves
        /// the baseline forward.
        /// </summary>
        public static bool ConfigDatabaseChanged()
        {
            return m_dbTimeStamp < GetDbTimeStamp();
        }
        public static void ResetDatabaseChange()
        {
            m_dbTimeStamp = File.GetLastWriteTime(m_dbPath);
        }

        public static DateTime GetDbTimeStamp()
        {
            return File.GetLastWriteTime(m_dbPath);
        }
        /// <summary>
        /// The loop has no break, so if several entries match, the last one's time is returned.
        /// With no match, an entry stamped with the current time is added and written out. The
        /// first query for a pair therefore both returns now and records it, and later queries
        /// return that stored time until MarkAsChanged updates it.
        /// </summary>
        public static DateTime GetLastChangeDate(string objectName, ChangeType type)
        {
            m_mutex.WaitOne();
            if (fileChanged())
            {
                loadChangesFromFile();
            }
            DateTime res = DateTime.Now;
            bool newInfo = false;
            foreach (ChangeInfo ci in m_changeInfoList)
            {
                if (ci.ChangeType == type && ci.ObjectName == objectName)
                {
                    newInfo = true;
                    res = ci.TimeStamp;
                }
            }
            if (!newInfo)
            {
                ChangeInfo ci = new ChangeInfo();
                ci.ObjectName = objectName;
                ci.ChangeType = type;
                ci.TimeStamp = res;
                m_changeInfoList.Add(ci);
                writeChangesToFile();
            }
            m_mutex.ReleaseMutex();
            return res;
        }
        /// <summary>
        /// Updates the first matching entry's time to now, or adds a new entry. The file is written
        /// in both cases, even when only an existing entry changed.
        /// </summary>
        public static void MarkAsChanged(string objectName,ChangeType type)
        {
            m_mutex.WaitOne();
            if (fileChanged())
            {
                loadChangesFromFile();
            }
            bool found = false;
            foreach (ChangeInfo ci in m_changeInfoList)
            {
                if (ci.ChangeType == type && ci.ObjectName == objectName)
                {
                    ci.TimeStamp = DateTime.Now;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                ChangeInfo ci = new ChangeInfo();
                ci.ChangeType = type;
                ci.ObjectName = objectName;
                ci.TimeStamp = DateTime.Now;
                m_changeInfoList.Add(ci);
            }
            writeChangesToFile();
            m_mutex.ReleaseMutex();
        }
        /// <summary>
        /// Makes up to 20 attempts 100 ms apart, about 2 seconds, because the file may be briefly
        /// unreadable while another process writes it. On success the whole list is replaced by the
        /// file's contents; on failure the previous list is kept. A missing file also uses all 20
        /// attempts but logs no error.
        /// </summary>
        private static void loadChangesFromFile()
        {
            bool loaded = false;
            bool fileExists = true;
            int tried = 0;
            do
            {
                try
                {
                    if (File.Exists(m_tcfName))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(List<ChangeInfo>));
                        using (TextReader rdr = new StreamReader(m_tcfName))
                        {
                            m_changeInfoList = (List<ChangeInfo>)ser.Deserialize(rdr);
                            rdr.Close();
                        }
                        loaded = true;
                    }
                    else
                    {
                        fileExists = false;
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogWarning("Unable to read changes file: {0}", ex.Message);
                }
                if (!loaded)
                {
                    Thread.Sleep(100);
                    tried++;
                }
            } while (!loaded && tried < 20);
            if (!loaded)
            {
                if (fileExists)
                {
                    LANDETROLog.LogError("Unable to read changes file");
                }
            }
        }
        /// <summary>
        /// Overwrites the whole file from the in-memory list, with the same 20 attempts at 100 ms
        /// spacing as loading. Callers hold the mutex, so other users of this class wait until the
        /// write ends.
        /// </summary>
        private static void writeChangesToFile()
        {
            bool ok = false;
            int tried = 0;
            do
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(List<ChangeInfo>));
                    TextWriter wtr = new StreamWriter(m_tcfName);
                    ser.Serialize(wtr, m_changeInfoList);
                    wtr.Close();
                    ok = true;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogWarning("Unable to write changes file: {0}", ex.Message);
                }
                if (!ok)
                {
                    Thread.Sleep(100);
                    tried++;
                }
            } while (!ok && tried < 20);
            if (!ok)
            {
                LANDETROLog.LogError("Unable to write changes file");
            }
        }
        /// <summary>
        /// A missing file counts as unchanged, so the in-memory list is kept.
        /// </summary>
        private static bool fileChanged()
        {
            return File.Exists(m_tcfName) && m_tcfTimeStamp < File.GetLastWriteTime(m_tcfName);
        }

    }
}
