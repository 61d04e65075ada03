/*
 * Serializable schedule made of a start time, an interval in hours and a time-frame string. Every
 * change to StartDate is logged with its old and new value.
 */
using System;

namespace renrorel.ImportExportSettings
{
    [Serializable]
    public class Schedule
    {
        DateTime m_startDate;
        int m_interval;
        string m_timeFrame;

        public Schedule( ) {
            
            // Set through the property, so building a Schedule logs a change from
            // DateTime.MinValue to the current UTC time.
            StartDate   = DateTime.UtcNow;
            Interval    =   168 ; // 168 hours in one week                                                        
            // Default is the same entry repeated seven times, each followed by a comma, leaving a
            // trailing comma at the end.
            TimeFrame   =   "e" +
                            "001ff," +
                            "e" +
                            "001ff," +
                            "e" +
                            "001ff," +
                            "e" +
                            "001ff," +
                            "e" +
                            "001ff," +
                            "e" +
                            "001ff," +
                            "e" +
                            "001ff,";
        }

        public DateTime StartDate
        {
            get { 
                return m_startDate; 
            }
            set {
                // Logs before assigning so the message still has the previous value.
                LANDETROLog.LogInfo("Updating schedule start date from {0} to {1}.", m_startDate, value);
                m_startDate = value; 
            }
        }

        public int Interval
        {
            get { return m_interval; }
            set { m_interval = value; }
        }

        public string TimeFrame
        {
            get { return m_timeFrame; }
            set { m_timeFrame = value; }
        }
    }
}
