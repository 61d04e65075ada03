// Stand-in for the outside monitor library (monitorop.MonitorDataManager): the monitor's inbox. A notification is kept in
// the file of its day, where XMLStatisticsWriter reads it back.
using System;

namespace monitorop
{
    public static class MonitorDataManager
    {
        /// <summary>Keeps the message; one without a time stamp is stamped with the time it arrives.</summary>
        public static void AddNotificationObject(MonitorData.Message message)
        {
            if (message.TimeStamp == default(DateTime))
                message.TimeStamp = DateTime.Now;
            XMLStatisticsWriter.Append(message);
        }
    }
}
