/*
 * Serializable record of one tracked change: which object changed, when, and what kind of change
 * it was. Values are stored as given; a new instance holds ChangeType.None and DateTime.MinValue.
 */
using System;

namespace renrorel.ChangeTracking
{
    [Serializable]
    public class ChangeInfo
    {
        private string m_objectName;
        private DateTime m_timeStamp;
        private ChangeType m_changeType;

        public ChangeType ChangeType
        {
            get { return m_changeType; }
            set { m_changeType = value; }
        }
        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }
        public string ObjectName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }
    }
}
