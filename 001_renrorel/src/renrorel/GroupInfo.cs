/*
 * Pairs a group name with the date of its next scan as serializable state with no behavior; a new
 * instance has a null name and DateTime.MinValue as its date.
 */
using System;

namespace renrorel
{
    [Serializable()]
    public class GroupInfo
    {
        private DateTime m_nextScanDate;

        public DateTime NextScanDate
        {
            get { return m_nextScanDate; }
            set { m_nextScanDate = value; }
        }

        private string m_groupName;

        public string GroupName
        {
            get { return m_groupName; }
            set { m_groupName = value; }
        }

        public GroupInfo()
        {
        }
    }
}
