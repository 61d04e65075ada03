/*
 * Holds one line of a filter condition as plain serializable state. It stores the field the line
 * tests under a plain, extended and SQL name, along with its operator, field type, value and
 * display value. It also stores an optional NOT, counts of opening and closing brackets, and the
 * operator linking the line to others. Each line carries its own Guid, the Guid of its filter and
 * an integer index, but nothing here evaluates, validates or orders lines.
 */
using System;
using System.ComponentModel;
using renrorel.FilteringConfig;

namespace renrorel.FiltersSettings
{
    /// <summary>
    /// Serializable lets formatters that honor it, such as BinaryFormatter, persist every private
    /// field below by name, so renaming or retyping a field changes the stored form.
    /// </summary>
    [Serializable()]
    public class FilterLine
    {
        private Guid m_id;

        [DefaultValue(0)]
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        private Guid m_idFilter;

        public Guid IdFilter
        {
            get { return m_idFilter; }
            set { m_idFilter = value; }
        }
        private int m_index;

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        /// <summary>
        /// Opening and closing bracket counts are kept apart and never compared here, so any
        /// balancing across lines is up to the code that builds or reads the filter.
        /// </summary>
        private int m_openBracketsCount;

        public int OpenBracketsCount
        {
            get { return m_openBracketsCount; }
            set { m_openBracketsCount = value; }
        }
        private int m_closedBracketsCount;

        public int ClosedBracketsCount
        {
            get { return m_closedBracketsCount; }
            set { m_closedBracketsCount = value; }
        }
        private bool m_notOperator;

        public bool NotOperator
        {
            get { return m_notOperator; }
            set { m_notOperator = value; }
        }
        private string m_fieldName;

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }
        private FieldOperator m_fieldOperator;

        public FieldOperator FieldOperator
        {
            get { return m_fieldOperator; }
            set { m_fieldOperator = value; }
        }

        private FieldType m_fieldType;

        public FieldType FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }
        /// <summary>
        /// IsExtended and ExtendedFieldName are independent: setting either one changes neither the
        /// other nor FieldName or SqlFieldName.
        /// </summary>
        private bool m_isExtended;

        public bool IsExtended
        {
            get { return m_isExtended; }
            set { m_isExtended = value; }
        }
        private string m_extendedFieldName;

        public string ExtendedFieldName
        {
            get { return m_extendedFieldName; }
            set { m_extendedFieldName = value; }
        }
        private string m_sqlFieldName;

        public string SqlFieldName
        {
            get { return m_sqlFieldName; }
            set { m_sqlFieldName = value; }
        }
        private LineLinkOperator m_lineLinkOperator;

        public LineLinkOperator LineLinkOperator
        {
            get { return m_lineLinkOperator; }
            set { m_lineLinkOperator = value; }
        }
        private string m_value;

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        private string m_displayValue;

        public string DisplayValue
        {
            get { return m_displayValue; }
            set { m_displayValue = value; }
        }

        /// <summary>
        /// Strings start empty instead of null, so callers can read them without null checks.
        /// FieldOperator and FieldType start at None, while the link operator starts at And. Id and
        /// IdFilter stay Guid.Empty and the counts stay zero until assigned.
        /// </summary>
        public FilterLine()
        {
            m_sqlFieldName = "";
            m_fieldName = "";
            m_value = "";
            m_displayValue = "";
            m_fieldOperator = FieldOperator.None;
            m_fieldType = FieldType.None;
            m_lineLinkOperator = LineLinkOperator.And;
        }
    }
}
