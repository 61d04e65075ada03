// Stand-in for the outside events database library (DLibCommon.Row.DRow): one row of a DLib table, its values by column
// name. A row comes from DLibAPI.MainDBaseGetRow(table) (new, stored by Logic.LogicProcessor) or from DTable.Select.
using System;
using System.Collections.Generic;
using DLib.v2;

namespace DLibCommon.Row
{
    public class DRow
    {
        readonly DTable m_table;
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal DRow(DTable table)
        {
            m_table = table;
        }

        /// <summary>The columns of the row's table.</summary>
        public DTableInfo TableInfo
        {
            get { return m_table.Info; }
        }

        public void SetValue(string columnName, object value)
        {
            m_values[columnName] = value;
        }

        /// <summary>The column's value, or null when the row has none.</summary>
        public object GetValue(string columnName)
        {
            object value;
            return m_values.TryGetValue(columnName, out value) ? value : null;
        }

        internal DTable Table
        {
            get { return m_table; }
        }

        internal IEnumerable<KeyValuePair<string, object>> Values
        {
            get { return m_values; }
        }
    }
}
