/*
 * Describes one rule column by its column id, field name, SQL field name, an integer Extended
 * value and a field type, all held as plain get/set properties on a class with a public
 * parameterless constructor.
 */
using renrorel.FiltersSettings;
using FieldType = renrorel.FilteringConfig.FieldType;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace renrorel.RulesSettings
{
    public class RuleColumnInfo
    {
        private FieldType m_fieldType;
        private string m_columnId;
        private string m_fieldName;
        private string m_sqlFieldName;
        private int m_extended;

        public string ColumnId
        {
            get { return m_columnId; }
            set { m_columnId = value; }
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }
        public string SqlFieldName
        {
            get { return this.m_sqlFieldName; }
            set { this.m_sqlFieldName = value; }
        }
        public int Extended
        {
            get { return m_extended; }
            set { m_extended = value; }
        }

        /// <summary>
        /// Shares its name with its type; the FieldType alias at the top makes that type
        /// renrorel.FilteringConfig.FieldType.
        /// </summary>
        public FieldType FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }

    }
}
