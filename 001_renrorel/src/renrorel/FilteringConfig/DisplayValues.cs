/*
 * Holds a column name, a list of key/value string pairs that XML serialization reads and writes,
 * and a dictionary built from that list for lookups. The dictionary is filled only by
 * InitDictionary.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace renrorel.FilteringConfig
{
	public class DisplayValues
	{
		/// <summary>
		/// Rebuilds Values from ValuesMap; when a key appears twice, its last pair wins. Because
		/// Values is excluded from XML, it stays empty after deserialization until this method
		/// runs.
		/// </summary>
		public void InitDictionary()
		{
			m_values.Clear();
			foreach (StringPair sp in m_valuesMap)
				m_values[sp.Key] = sp.Value;
		}

		public string ColumnName
		{
			get
			{
				return m_columnName;
			}
			set
			{
				m_columnName = value;
			}
		}


		public List<StringPair> ValuesMap
		{
			get
			{
				return m_valuesMap;
			}
			set
			{
				m_valuesMap = value;
			}
		}



		[XmlIgnore]
		public Dictionary<string, string> Values
		{
			get
			{
				return m_values;
			}
		}

		string m_columnName = "";
		List<StringPair> m_valuesMap = new List<StringPair>();
		Dictionary<string, string> m_values = new Dictionary<string, string>();
	}
}
