/*
 * Maps column names to display names for one named filter. GetMappedName scans Columns in order
 * and returns the DisplayName of the first entry whose Name matches exactly and case-sensitively;
 * a name with no match comes back unchanged.
 */
using System.Collections.Generic;

namespace renrorel.FilteringConfig
{
    public class ColumnsMap
    {
        private List<ColumnInfo> m_Columns = new List<ColumnInfo>();
        private string m_filterName;

        public string FilterName
        {
            get
            {
                return m_filterName;
            }
            set
            {
                m_filterName = value;
            }
        }
        /// <summary>
        /// Has no setter; the map is filled by adding to the returned list.
        /// </summary>
        public List<ColumnInfo> Columns
        {
            get
            {
                return m_Columns;
            }
        }

        public string GetMappedName(string columnName)
        {
            foreach (ColumnInfo cInfo in m_Columns)
            {
                if (cInfo.Name == columnName)
                {
                    return cInfo.DisplayName;
                }
            }

            return columnName;
        }
    }
}
