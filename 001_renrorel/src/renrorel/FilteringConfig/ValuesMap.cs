/*
 * Links a filter name to a column name as two independent string properties that start as null; no
 * method here reads or checks them.
 */
namespace renrorel.FilteringConfig
{
    public class ValuesMap
    {
        private string m_filterName;

        public string FilterName
        {
            get { return m_filterName; }
            set { m_filterName = value; }
        }
        private string m_columnName;

        public string ColumnName
        {
            get { return m_columnName; }
            set { m_columnName = value; }
        }
    }
}
