// Stand-in for the outside monitor library (monitorop.XMLStatisticsWriter): the monitor's statistics store, a folder of XML
// files, <Data>/Monitor, one file per day and kind, each an XmlSerializer list:
//   Messages-yyyy-MM-dd.xml      List<MonitorData.Message>       the notifications of that day (MonitorDataManager adds them)
//   MachineStats-yyyy-MM-dd.xml  List<MonitorData.MachineStats>  what the monitoring service scanned that day
// The all-time machine statistics are those of every day.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace monitorop
{
    public class XMLStatisticsWriter
    {
        const string MESSAGES = "Messages-";
        const string MACHINE_STATS = "MachineStats-";

        static readonly XmlSerializer s_messages = new XmlSerializer(typeof(List<MonitorData.Message>));
        static readonly XmlSerializer s_machineStats = new XmlSerializer(typeof(List<MonitorData.MachineStats>));

        /// <param name="createStore">true for the monitor itself, which makes the store's folder when it is missing</param>
        public XMLStatisticsWriter(bool createStore)
        {
            if (createStore)
                Directory.CreateDirectory(Folder);
        }

        /// <summary>Today's messages.</summary>
        public List<MonitorData.Message> DeseralizeMessages()
        {
            return GetMessagesByDate(DateTime.Now);
        }

        public List<MonitorData.Message> GetMessagesByDate(DateTime date)
        {
            return Read<MonitorData.Message>(s_messages, DayFile(MESSAGES, date));
        }

        /// <summary>The machine statistics of all days.</summary>
        public List<MonitorData.MachineStats> DeseralizeLogStats()
        {
            List<MonitorData.MachineStats> stats = new List<MonitorData.MachineStats>();
            if (Directory.Exists(Folder))
            {
                string[] files = Directory.GetFiles(Folder, MACHINE_STATS + "*.xml");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                    stats.AddRange(Read<MonitorData.MachineStats>(s_machineStats, file));
            }
            return stats;
        }

        public List<MonitorData.MachineStats> GetMachineStatsByDate(DateTime date)
        {
            return Read<MonitorData.MachineStats>(s_machineStats, DayFile(MACHINE_STATS, date));
        }

        /// <summary>Adds the message to the file of its day.</summary>
        internal static void Append(MonitorData.Message message)
        {
            Directory.CreateDirectory(Folder);
            using (FileStream stream = OpenLocked(DayFile(MESSAGES, message.TimeStamp)))
            {
                List<MonitorData.Message> messages = stream.Length == 0
                    ? new List<MonitorData.Message>()
                    : (List<MonitorData.Message>)s_messages.Deserialize(stream);
                messages.Add(message);
                stream.Position = 0;
                stream.SetLength(0);
                s_messages.Serialize(stream, messages);
            }
        }

        static string Folder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Monitor"); }
        }

        /// <summary>The file of a day; days are those of this machine's clock.</summary>
        static string DayFile(string kind, DateTime day)
        {
            if (day.Kind == DateTimeKind.Utc)
                day = day.ToLocalTime();
            return Path.Combine(Folder, kind + day.ToString("yyyy-MM-dd") + ".xml");
        }

        static List<T> Read<T>(XmlSerializer serializer, string file)
        {
            if (!File.Exists(file))
                return new List<T>();
            using (FileStream stream = OpenLocked(file))
                return stream.Length == 0 ? new List<T>() : (List<T>)serializer.Deserialize(stream);
        }

        /// <summary>Opens the file for this process alone, waiting while another process or thread has it.</summary>
        static FileStream OpenLocked(string file)
        {
            for (int attempt = 0; ; attempt++)
            {
                FileStream stream = null;
                try
                {
                    stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    stream.Lock(0, 1);
                    return stream;
                }
                catch (IOException) when (attempt < 200)
                {
                    if (stream != null)
                        stream.Dispose();
                    Thread.Sleep(50);
                }
            }
        }
    }
}
