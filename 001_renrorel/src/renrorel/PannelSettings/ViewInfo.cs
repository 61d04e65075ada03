/*
 * Plain data for a named view: a numeric id and a grid size given as row and column counts. The
 * numbers start at zero and the name at null until set.
 */
namespace renrorel.PannelSettings
{
    public class ViewInfo
    {
        private int m_id;
        private string m_name;
        private int m_rows;
        private int m_cols;
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public int Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }
        public int Cols
        {
            get { return m_cols; }
            set { m_cols = value; }
        }
    }
}
