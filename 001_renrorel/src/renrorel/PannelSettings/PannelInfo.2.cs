/*
 * Settings object for one panel of the main console window: an id and name, a size, a status
 * string, a position given as a starting column and row each with a span, and the id of the view
 * shown in it. Every member is a plain read/write property over its own field, with no validation,
 * so zero, negative or null values are kept exactly as set.
 */
namespace renrorel.PannelSettings
{
    /// <summary>
    /// A class representing a pannel in the main console window.
    /// </summary>
    public class PannelInfo
    {
        private int m_id;
        private string m_name;
        private int m_width;
        private int m_height;
        private string m_status;

        /// <summary>
        /// Column and ColumnSpan form a start-and-count pair; Row and RowSpan below work the same
        /// way.
        /// </summary>
        private int m_column;
        private int m_columnSpan;

        private int m_row;
        private int m_rowSpan;

        /// <summary>
        /// Holds only an id number; the panel stores no reference to the view itself.
        /// </summary>
        private int m_viewId;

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

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public int Column
        {
            get { return m_column; }
            set { m_column = value; }
        }

        public int ColumnSpan
        {
            get { return m_columnSpan; }
            set { m_columnSpan = value; }
        }

        public int Row
        {
            get { return m_row; }
            set { m_row = value; }
        }

        public int RowSpan
        {
            get { return m_rowSpan; }
            set { m_rowSpan = value; }
        }

        public int ViewId
        {
            get { return m_viewId; }
            set { m_viewId = value; }
        }
    }
}
