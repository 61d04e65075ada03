using System;
using System.Collections.Generic;
using System.Text;

namespace renrorel.FilteringConfig
{
    /// <summary>
    /// One condition of a filter: brackets, field, operator, value and the link to the next line.
    /// </summary>
    [Serializable]
    public class FilterLine
    {
        int m_openedBracketsCount = 0;
        int m_closedBracketsCount = 0;
        string m_fieldName = "";
        string m_displayName = "";
        string m_subFieldName = "";
        FieldOperator m_fieldOperator = FieldOperator.None;
        FieldType m_fieldType = FieldType.None;
        SubFieldType m_subFieldType = SubFieldType.None;
        LineLinkOperator m_lineLinkOperator = LineLinkOperator.And;
        bool m_negateResult = false;
        string m_stringValue = "";
        string m_displayValue = "";
        List<string> m_listValue = new List<string>();
        TimeInterval m_intervalValue = TimeInterval.NONE;

        public FilterLine()
        {
        }

        public FilterLine(LineLinkOperator lineLinkOperator)
        {
            m_lineLinkOperator = lineLinkOperator;
        }

        public FilterLine Clone()
        {
            FilterLine res = (FilterLine)MemberwiseClone();
            res.ListValue = new List<string>(m_listValue);
            return res;
        }

        /// <summary>
        /// The line as the user reads it, e.g. ( NOT event id EQUAL "4625" ) OR; the link operator is left out on the last line.
        /// </summary>
        public string GetDisplayValue(bool last)
        {
            StringBuilder res = new StringBuilder();
            res.Append('(', m_openedBracketsCount);
            if (m_negateResult)
            {
                res.Append("NOT ");
            }
            res.Append(String.IsNullOrEmpty(m_displayName) ? m_fieldName : m_displayName);
            string op = m_fieldOperator.GetDictionaryValue();
            res.Append(" ").Append(op.Length > 0 ? op : m_fieldOperator.ToString()).Append(" ");
            if (m_fieldOperator == FieldOperator.Occured)
            {
                res.Append(m_intervalValue.GetDictionaryValue());
            }
            else if (m_fieldOperator == FieldOperator.ValueInSet)
            {
                res.Append("\"").Append(String.Join("\", \"", m_listValue.Count > 0 ? m_listValue.ToArray() : new string[] { m_stringValue })).Append("\"");
            }
            else
            {
                res.Append("\"").Append(String.IsNullOrEmpty(m_displayValue) ? m_stringValue : m_displayValue).Append("\"");
            }
            res.Append(')', m_closedBracketsCount);
            if (!last)
            {
                res.Append(" ").Append(m_lineLinkOperator.GetDictionaryValue());
            }
            return res.ToString();
        }

        public int OpenedBracketsCount
        {
            get { return m_openedBracketsCount; }
            set { m_openedBracketsCount = value; }
        }

        public int ClosedBracketsCount
        {
            get { return m_closedBracketsCount; }
            set { m_closedBracketsCount = value; }
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public FieldOperator FieldOperator
        {
            get { return m_fieldOperator; }
            set { m_fieldOperator = value; }
        }

        public FieldType FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }

        public string SubFieldName
        {
            get { return m_subFieldName; }
            set { m_subFieldName = value; }
        }

        public SubFieldType SubFieldType
        {
            get { return m_subFieldType; }
            set { m_subFieldType = value; }
        }

        public LineLinkOperator LineLinkOperator
        {
            get { return m_lineLinkOperator; }
            set { m_lineLinkOperator = value; }
        }

        public bool NegateResult
        {
            get { return m_negateResult; }
            set { m_negateResult = value; }
        }

        public string StringValue
        {
            get { return m_stringValue; }
            set { m_stringValue = value; }
        }

        public string DisplayValue
        {
            get { return m_displayValue; }
            set { m_displayValue = value; }
        }

        public List<string> ListValue
        {
            get { return m_listValue; }
            set { m_listValue = value; }
        }

        public TimeInterval IntervalValue
        {
            get { return m_intervalValue; }
            set { m_intervalValue = value; }
        }
    }
}
