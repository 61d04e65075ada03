/*
 * Keeps each group's next scan date in groupInfos.xml under Config.DataFolder_Operational, stored
 * as a serialized list of GroupInfo. GetGroupInfos reads the file and turns the list into a
 * name-to-date dictionary, and SetGroupInfos turns the dictionary back into a list and rewrites
 * the file. Both wait on Config.Mutex before touching the file and release it afterwards. One
 * static XmlSerializer is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace renrorel.GroupStats
{
    public class GroupStatsMgr
    {
        /// <summary>
        /// Later entries overwrite earlier ones with the same GroupName, so a list holding group
        /// "A" twice gives one key "A" with the second entry's date.
        /// </summary>
        private Dictionary<string, DateTime> dictFromList(List<GroupInfo> list)
        {
            Dictionary<string, DateTime> res = new Dictionary<string, DateTime>();
            foreach (GroupInfo i in list)
            {
                res[i.GroupName] = i.NextScanDate;
            }

            return res;
        }

        /// <summary>
        /// Builds one GroupInfo per key; the list comes out in whatever order the dictionary
        /// enumerates its keys.
        /// </summary>
        private List<GroupInfo> listFromDict(Dictionary<string, DateTime> dict)
        {
            List<GroupInfo> res = new List<GroupInfo>();

            GroupInfo i;
            foreach (string key in dict.Keys)
            {
                i = new GroupInfo();
                i.GroupName = key;
                i.NextScanDate = dict[key];
                res.Add(i);
            }

            return res;
        }

        private static XmlSerializer m_serializer = new XmlSerializer(typeof(List<GroupInfo>));

        public Dictionary<string, DateTime> GetGroupInfos()
        {
            List<GroupInfo> infos = new List<GroupInfo>();
            string filePath = Config.DataFolder_Operational + "\\groupInfos.xml";
            // A missing file is not an error: the method returns an empty dictionary without
            // taking the mutex.
            if (File.Exists(filePath))
            {
                Config.Mutex.WaitOne();
                LANDETROLog.LogInfo("Loading group stats.");
                try
                {
                    using (TextReader reader = new StreamReader(filePath))
                    {
                        // If Deserialize throws, infos keeps the empty list created above, so the
                        // caller still gets an empty dictionary rather than an exception.
                        infos = (List<GroupInfo>)m_serializer.Deserialize(reader);
                        reader.Close();
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogError("Cannot load stats for group: {0}", e.Message);
                    LANDETROLog.LogInfo("Deleting file in case it is corrupted.");
                    try
                    {
                        // Deleting a file that failed to load means the next call finds no file
                        // and starts empty instead of failing the same way; a failed delete is
                        // only logged.
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch (Exception e2)
                    {
                        LANDETROLog.LogException(e2);
                    }
                }
                Config.Mutex.Release();
            }

            return dictFromList(infos);
        }

        public void SetGroupInfos(Dictionary<string, DateTime> dict)
        {
            string filePath = Config.DataFolder_Operational + "\\groupInfos.xml";

            LANDETROLog.LogInfo("Saving group stats.");
            Config.Mutex.WaitOne();
            try
            {
                // The old file is removed before the new one is written, and any exception is
                // logged and not passed on to the caller.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using (TextWriter writer = new StreamWriter(filePath))
                {
                    m_serializer.Serialize( writer, listFromDict(dict) );
                    writer.Close();
                }
            }
            catch(Exception e)
            {
                LANDETROLog.LogError("Cannot save stats for group: {0}", e.Message);
            }
            Config.Mutex.Release();
        }
    }
}
