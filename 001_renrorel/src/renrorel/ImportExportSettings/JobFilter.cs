/*
 * Serializable pairing of a filter with the log ids it applies to and a free-form tag, plus a
 * linear lookup over those ids.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace renrorel.ImportExportSettings
{
    [Serializable]
    public class JobFilter
    {
        private List<Guid> m_logs;
        public List<Guid> Logs
        {
            get
            {
                return m_logs;
            }
            set
            {
                m_logs = value;
            }
        }

        private renrorel.FiltersSettings.Filter m_filter;
        public renrorel.FiltersSettings.Filter Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                m_filter = value;
            }
        }
        private string m_tag;
        public string Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        /// <summary>
        /// Pre-creates the filter and an empty list so a new instance has non-null Logs; Tag stays
        /// null.
        /// </summary>
        public JobFilter()
        {
            m_filter = new renrorel.FiltersSettings.Filter();
            m_logs = new List<Guid>();
        }


        /// <summary>
        /// Scans linearly and returns true at the first equal Guid, or false for an empty list; if
        /// Logs was set to null, the foreach throws.
        /// </summary>
        public bool ConstainsLogId(Guid logId)
        {
            foreach (Guid locId in Logs)
            {
                if (locId == logId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
