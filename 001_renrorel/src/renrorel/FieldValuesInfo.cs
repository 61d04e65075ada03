/*
 * Maps raw field values to display text per column. The mappings are read once from
 * toolcfg_defaultValues.xml in Config.DataFolder when the class is first used. GetDisplayValue
 * looks a value up by column name and returns an empty string when no mapping exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace renrorel
{
    public static class FieldValuesInfo
    {
        /// <summary>
        /// The outer key is a lowercased list id; each inner map goes from raw value to display
        /// text.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> m_valuesMap
            = new Dictionary<string, Dictionary<string, string>>();

        public static Dictionary<string, Dictionary<string, string>> ValuesMap
        {
            get { return m_valuesMap; }
        }
        private static string m_fileName;
        /// <summary>
        /// The expected layout is root, then group nodes, then value lists carrying an "id"
        /// attribute, then items whose first two child nodes give the raw value and the display
        /// text. Items with fewer than two children are skipped. A list without an id throws and
        /// stops loading, but the lists read before it are kept.
        /// </summary>
        static FieldValuesInfo()
        {
            m_fileName = Config.DataFolder + @"\toolcfg_defaultValues.xml";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_fileName);

                foreach (XmlNode mainNode in doc.DocumentElement.ChildNodes)
                {
                    foreach (XmlNode valuesNode in mainNode.ChildNodes)
                    {
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        m_valuesMap[valuesNode.Attributes["id"].Value.ToLower(System.Globalization.CultureInfo.InvariantCulture)] = dict;
                        foreach (XmlNode itemNode in valuesNode.ChildNodes)
                        {
                            if (itemNode.ChildNodes.Count >= 2)
                            {
                                dict[itemNode.ChildNodes[0].InnerText] =
                                    itemNode.ChildNodes[1].InnerText;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

        }

        public static string GetDisplayValue(string columnName, string value)
        {
            string res = "";
            try
            {
                Dictionary<string, string> values = null;
                // The column match ignores case because ids were lowercased on load, so "Severity"
                // finds id "severity"; the value itself must match exactly, and a null value ends
                // in the catch with "".
                columnName = columnName.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                if (m_valuesMap.ContainsKey(columnName))
                {
                    values = m_valuesMap[columnName];
                }

                if (values != null)
                {
                    if (values.ContainsKey(value))
                    {
                        res = values[value];
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return res;
        }
    }
}
