/*
 * Serializable record that pairs an event log's name with a 64-bit timestamp, both exposed as
 * plain get/set properties without checks.
 */
using System;

namespace renrorel.EvtScanStats
{
    [Serializable]
    public class EvtLogInfo
    {
        #region Attributes

        private string m_logName;

        /// <summary>
        /// Unsigned 64-bit; this class fixes no unit or epoch for it.
        /// </summary>
        private ulong m_timeStamp;

        #endregion

        #region Properties

        public string LogName
        {
            get
            {
                return m_logName;
            }

            set
            {
                m_logName = value;
            }
        }

        public ulong TimeStamp
        {
            get
            {
                return m_timeStamp;
            }

            set
            {
                m_timeStamp = value;
            }
        }

        #endregion
    }
}
