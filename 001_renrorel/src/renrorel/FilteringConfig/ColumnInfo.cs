/*
 * Describes one display column as plain settable values: a Name and DisplayName, a data type, a
 * Width, an Index and a Visible flag; no setter checks its value or keeps it in step with the
 * others.
 */
using System;

namespace renrorel.FilteringConfig
{
    public class ColumnInfo 
    {
        private string m_displayName;
        private string m_name;
        /// <summary>
        /// A System.TypeCode such as TypeCode.Int32 or TypeCode.String, so only the built-in codes
        /// can be stored, with TypeCode.Object for any other type.
        /// </summary>
        private TypeCode m_type;
        private int m_width;
        private int m_index;
        private bool m_visible;

        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public TypeCode Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }
    }
}
