/*
 * Holds two small helpers: StringPair, a mutable key/value pair of strings, and ChartHelper, which
 * maps the ChartType and ChartPosition enums to and from display names produced by
 * GetDictionaryValue. The name lists are built on first request and kept in static fields, while
 * the reverse lookups scan the enum on every call.
 */
using System;
using System.Collections.Generic;

namespace renrorel.FilteringConfig
{
    public class StringPair
    {
        /// <summary>
        /// Both fields start as empty strings, so a pair made with the parameterless constructor
        /// returns no null until a setter assigns one.
        /// </summary>
        private string m_key = "";
        private string m_value = "";

        public StringPair()
        {
        }

        public StringPair(string key, string value)
        {
            m_key = key;
            m_value = value;
        }

        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }

    public class ChartHelper
    {
        /// <summary>
        /// Lazily filled caches where null means not built yet. The cached list itself is returned,
        /// so a caller that changes it changes every later result.
        /// </summary>
        private static List<string> ChartTypeNames;
        private static List<string> ChartPositionNames;

        /// <summary>
        /// Returns the list of all items in the ChartType enum.
        /// </summary>
        /// <returns>The list of ChartTypes</returns>
        public static List<string> GetChartTypeNames()
        {
            if (ChartTypeNames != null)
            {
                return ChartTypeNames;
            }

            string[] names = Enum.GetNames(typeof(ChartType));
            List<string> chartNames = new List<string>(names.Length);

            for (int i = 0; i < names.Length; i++)
            {
                // Parse turns each member name back into its value so GetDictionaryValue can be
                // called on it; None is skipped, so the list holds one entry per other member, in
                // the order GetNames returns.
                ChartType c = (ChartType)Enum.Parse(typeof(ChartType), names[i]);
                if (c != ChartType.None)
                {
                    chartNames.Add(c.GetDictionaryValue());
                }
            }

            ChartTypeNames = chartNames;

            return chartNames;
        }

        /// <summary>
        /// Returns the list of all items in the ChartPosition enum.
        /// </summary>
        /// <returns>The list of ChartPositions</returns>
        public static List<string> GetChartPositionNames()
        {
            if (ChartPositionNames != null)
            {
                return ChartPositionNames;
            }

            string[] names = Enum.GetNames(typeof(ChartPosition));
            List<string> posNames = new List<string>(names.Length);

            for (int i = 0; i < names.Length; i++)
            {
                ChartPosition p = (ChartPosition)Enum.Parse(typeof(ChartPosition), names[i]);
                if (p != ChartPosition.None)
                {
                    posNames.Add(p.GetDictionaryValue());
                }
            }

            ChartPositionNames = posNames;
            return posNames;
        }

        /// <summary>
        /// Reverse of GetChartTypeNames: compares name with each member's display string in turn
        /// and returns the first match; a name that matches nothing yields ChartType.None.
        /// </summary>
        public static ChartType GetChartTypeFromName(string name)
        {
            string[] names = Enum.GetNames(typeof(ChartType));
            for (int i = 0; i < names.Length; i++)
            {
                ChartType c = (ChartType)Enum.Parse(typeof(ChartType), names[i]);
                if (name == c.GetDictionaryValue())
                {
                    return c;
                }
            }

            return ChartType.None;
        }

        /// <summary>
        /// Same scan for ChartPosition; a name that matches nothing gives ChartPosition.None.
        /// </summary>
        public static ChartPosition GetChartPositionFromName(string name)
        {
            string[] names = Enum.GetNames(typeof(ChartPosition));
            for (int i = 0; i < names.Length; i++)
            {
                ChartPosition p = (ChartPosition)Enum.Parse(typeof(ChartPosition), names[i]);
                if (name == p.GetDictionaryValue())
                {
                    return p;
                }
            }

            return ChartPosition.None;
        }
    }

}
