/*
 * Holds one filter group's record: an integer id, a parent id and a log id, plus a name and a
 * description, each read and written through a plain property with no checks, no defaults beyond
 * the language's zero and null, and no change notification.
 */
using System.Windows.Forms;

namespace renrorel.FiltersSettings
{
    public class FilterGroup
    {
        private int m_id;
        /// <summary>
        /// Stored only as a number; nothing here checks that it names an existing group or that it
        /// differs from m_id.
        /// </summary>
        private int m_idParent;
        private int m_idLog;
        private string m_name;
        private string m_description;

        public int Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public int IdParent
        {
            get
            {
                return m_idParent;
            }
            set
            {
                m_idParent = value;
            }
        }

        public int IdLog
        {
            get
            {
                return m_idLog;
            }
            set
            {
                m_idLog = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

    }    
}
