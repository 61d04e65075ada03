/*
 * Holds the definition of one table: a name plus a column list and two lookup tables, all empty
 * until callers fill them.
 */
using renrorel;
using System.Collections;

using NSESMSettings.NSDatabases;

namespace renrorel.DbStructure
{
    public class TableDefinition
    {
        #region Member Variables
        private Hashtable m_columnsDisplayHash;
        private Hashtable m_columnsNameHash;
        private ArrayList m_Columns = null;
        private string m_strName;
        #endregion
        #region Properties
        public string Name
        {
            set
            {
                m_strName = value;
            }
            get
            {
                return m_strName;
            }
        }

        /// <summary>
        /// Columns and both hashes have getters only; callers change their contents, not the
        /// references, and the constructor ensures none is null.
        /// </summary>
        public ArrayList Columns
        {
            get
            {
                return m_Columns;
            }
        }

        public Hashtable ColumnsDisplayHash
        {
            get
            {
                return m_columnsDisplayHash;
            }
        }

        public Hashtable ColumnsNameHash
        {
            get
            {
                return m_columnsNameHash;
            }
        }

        #endregion
        #region Construction
        /// <summary>
        /// Name is left unset here, so it reads null until assigned.
        /// </summary>
        public TableDefinition()
        {
            m_Columns = new ArrayList();
            m_columnsNameHash = new Hashtable();
            m_columnsDisplayHash = new Hashtable();
        }

        #endregion

    }
}
