/*
 * Indexes SnmpTrapType entries first by trap OID and then by integer value.
 */
using System;
using System.Collections.Generic;

namespace renrorel.SnmpInfo
{
	[Serializable]
	public class SnmpTrapTypes
	{
		/// <summary>
		/// Outer key is TrapOid and inner key is Value. RemoveTrapType drops an outer entry once
		/// its inner map is empty, so after Add and Remove every stored OID has at least one type.
		/// </summary>
		private Dictionary<string, Dictionary<int, SnmpTrapType>> m_trapTypes;

		public SnmpTrapTypes()
		{
			m_trapTypes = new Dictionary<string, Dictionary<int, SnmpTrapType>>();
		}

		public void AddTrapType(SnmpTrapType trapType)
		{
			if (!m_trapTypes.ContainsKey(trapType.TrapOid))
			{
				m_trapTypes[trapType.TrapOid] = new Dictionary<int, SnmpTrapType>();
			}

			// A type whose OID and value are already present replaces the earlier one.
			m_trapTypes[trapType.TrapOid][trapType.Value] = trapType;
		}

		public void RemoveTrapType(SnmpTrapType trapType)
		{
			if (m_trapTypes.ContainsKey(trapType.TrapOid))
			{
				m_trapTypes[trapType.TrapOid].Remove(trapType.Value);

				if (m_trapTypes[trapType.TrapOid].Values.Count == 0)
				{
					m_trapTypes.Remove(trapType.TrapOid);
				}
			}
		}

		public SnmpTrapType GetTrapType(string oid, int value)
		{
			// Returns null when either the OID or the value is absent, instead of throwing.
			if (m_trapTypes.ContainsKey(oid) && m_trapTypes[oid].ContainsKey(value))
			{
				return m_trapTypes[oid][value];
			}

			return null;
		}

		public Dictionary<string, Dictionary<int, SnmpTrapType>> TrapTypes
		{
			get
			{
				return m_trapTypes;
			}
			// Replaces the whole map, bypassing the empty-entry rule that RemoveTrapType keeps.
			set
			{
				m_trapTypes = value;
			}
		}
	}

}
