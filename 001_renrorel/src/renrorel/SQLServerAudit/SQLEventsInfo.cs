/*
 * Serializable holder for one SQL events category name.
 */
using System;

namespace renrorel.SQLServerAudit
{
    [Serializable]
    public class SQLEventsInfo
    {
        private string m_sqlEventsCategory;
        public string SqlEventsCategory
        {
            get { return m_sqlEventsCategory; }
            set { m_sqlEventsCategory = value; }
        }
    }
}
