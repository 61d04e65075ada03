/*
 * Loads and saves a list of SQLEventsInfo as XML, in a single file under Config.DataFolder,
 * through XmlSerializer. The static constructor fixes the path once, on first use of the class.
 * Neither method catches exceptions: a missing or malformed file makes LoadEventsInfo throw, and
 * SaveEventsInfo overwrites any existing file.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace renrorel.SQLServerAudit
{
    public class SQLServerAuditInfoManager
    {
        private static string m_eventsInfoPath;

        static SQLServerAuditInfoManager()
        {
            m_eventsInfoPath = Config.DataFolder + @"\toolcgf_eventsInfo.xml";
        }

        public static List<SQLEventsInfo> LoadEventsInfo()
        {
            using (StreamReader objFileReader = new StreamReader(m_eventsInfoPath))
            {
                XmlSerializer objSerializer = new XmlSerializer(typeof(List<SQLEventsInfo>));
                List<SQLEventsInfo> obj = (List<SQLEventsInfo>)objSerializer.Deserialize(objFileReader);
                objFileReader.Close();

                return obj;
            }
        }

        public static void SaveEventsInfo(List<SQLEventsInfo> eventsInfo)
        {
            using (StreamWriter objFileWriter = new StreamWriter(m_eventsInfoPath))
            {
                XmlSerializer objSerializer = new XmlSerializer(typeof(List<SQLEventsInfo>));
                objSerializer.Serialize(objFileWriter, eventsInfo);
                objFileWriter.Close();
            }
        }
    }
}
