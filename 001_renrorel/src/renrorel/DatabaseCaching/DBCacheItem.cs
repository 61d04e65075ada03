/*
 * Tracks whether a cached item has been modified and when: MarkAsChanged sets the flag and stamps
 * the current time, while AcceptChanges clears the flag but keeps the stamp.
 */
namespace renrorel.DatabaseCaching
{
    using System;

    public class DBCacheItem
    {
        private DateTime m_timeStamp;
        private bool m_isChanged;

        /// <summary>
        /// A new item starts unchanged with the default DateTime (MinValue) until MarkAsChanged or
        /// the setter assigns a time.
        /// </summary>
        public DBCacheItem()
        {
            m_isChanged = false;
        }

        public void MarkAsChanged()
        {
            m_isChanged = true;
            m_timeStamp = DateTime.Now;
        }

        public void AcceptChanges()
        {
            m_isChanged = false;
        }

        public DateTime TimeStamp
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
        
        public bool IsChanged
        {
            get
            {
                return m_isChanged;
            }
            set
            {
                m_isChanged = value;
            }
        }
    }
}
