/*
 * Serializable data holder for a filter: identity and parent/group Guids, name, description,
 * flags, a color and index, and its collection of filter lines. It stores values and has no logic
 * of its own.
 */
using System;

namespace renrorel.FiltersSettings
{
	[Serializable]
	public class Filter
	{
		/// <summary>
		/// Strings start empty and Lines starts as an empty collection; the Guid fields stay
		/// Guid.Empty, and the numbers and flags stay at 0 and false until set.
		/// </summary>
		public Filter()
		{
			m_name = "";
			m_description = "";
			m_lines = new FilterLineCollection();
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		public Guid ParentId
		{
			get
			{
				return m_parentId;
			}
			set
			{
				m_parentId = value;
			}
		}

		public bool IsColor
		{
			get
			{
				return m_isColor;
			}
			set
			{
				m_isColor = value;
			}
		}

		public bool IsRule
		{
			get
			{
				return m_isRule;
			}
			set
			{
				m_isRule = value;
			}
		}

		public bool IsViewer
		{
			get
			{
				return m_isViewer;
			}
			set
			{
				m_isViewer = value;
			}
		}

		public int Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		public int Index
		{
			get
			{
				return m_index;
			}

			set
			{
				m_index = value;
			}
		}

		public Guid Id
		{
			get
			{
				return m_id;
			}

			set
			{
				m_id = value;
			}
		}

		public FilterLineCollection Lines
		{
			get
			{
				return m_lines;
			}

			// Accepts any value, including null, and replaces the collection created in the
			// constructor.
			set
			{
				m_lines = value;
			}
		}

		public Guid GroupId
		{
			get
			{
				return m_groupId;
			}
			set
			{
				m_groupId = value;
			}

		}

		/// <summary>
		/// Auto-property with no explicit backing field; it is not initialized in the constructor.
		/// </summary>
		public object Tag
		{
			get;set;
		}

		private Guid m_id;
		private int m_index;
		private string m_name;
		private string m_description;
		private Guid m_parentId;
		private bool m_isColor;
		private bool m_isRule;
		private bool m_isViewer;
		private int m_color;
		private Guid m_groupId;
		private FilterLineCollection m_lines;

	}
}
