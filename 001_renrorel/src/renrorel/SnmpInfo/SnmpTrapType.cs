/*
 * Serializable description of one SNMP trap type: a trap OID and an integer value, which
 * SnmpTrapTypes uses together as its lookup key, plus a name and a description.
 */
using System;

namespace renrorel.SnmpInfo
{
	[Serializable]
	public class SnmpTrapType
	{
		private int m_value;
		private string m_name;
		private string m_description;
		private string m_trapOid;

		public int Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public string TrapOid
		{
			get { return m_trapOid; }
			set { m_trapOid = value; }
		}
	}
}
