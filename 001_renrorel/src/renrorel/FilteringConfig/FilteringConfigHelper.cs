/*
 * Converts between LineLinkOperator values and their display strings for filter lines, and defines
 * ColorMap, which pairs a filter name with an integer color. The list of display strings is built
 * from the enum once and cached in a static field.
 */
using System;
using System.Collections.Generic;

namespace renrorel.FilteringConfig
{
    public static class FilteringConfigHelper
    {
        #region Operator Names
        /// <summary>
        /// Null until the first GetLineLinkOperatorNames call fills it.
        /// </summary>
        static List<string> LineLinkOperatorNames;
        #endregion

        /// <summary>
        /// Get all Operators that are valid for use on a Filter Line
        /// </summary>
        public static List<string> GetLineLinkOperatorNames()
        {
            // Every caller gets the same list instance, so a change made by one caller is seen by
            // the next.
            if (LineLinkOperatorNames != null)
                return LineLinkOperatorNames;

            string[] names = Enum.GetNames(typeof(LineLinkOperator));
            List<string> ops = new List<string>(names.Length);

            for (int i = 0; i < names.Length; i++)
            {
                LineLinkOperator op = (LineLinkOperator)Enum.Parse(typeof(LineLinkOperator), names[i]);
                // Skip this entry
                if (op == LineLinkOperator.None)
                    continue;
                // Entries follow the order Enum.GetNames returns, which is by underlying value,
                // and leave out None.
                ops.Add(op.GetDictionaryValue());
            }
            LineLinkOperatorNames = ops;
            return ops;
        }

        /// <summary>
        /// Get the LineLinkOperator value from the display string
        /// </summary>
        /// <param name="name">Display name of Operator</param>
        public static LineLinkOperator GetLineLinkOperatorFromName(this string name)
        {
            string[] names = Enum.GetNames(typeof(LineLinkOperator));

            for (int i = 0; i < names.Length; i++)
            {
                LineLinkOperator op = (LineLinkOperator)Enum.Parse(typeof(LineLinkOperator), names[i]);
                // Comparison is exact and case-sensitive; the first operator whose display string
                // matches wins, and unknown names fall through to None.
                if (name == op.GetDictionaryValue())
                    return op;
            }
            return LineLinkOperator.None;
        }
    }

    public class ColorMap
    {
        String m_filterName;
        int m_color;

        public String FilterName
        {
            get { return m_filterName; }
            set { m_filterName = value; }
        }

        public int Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }
}
