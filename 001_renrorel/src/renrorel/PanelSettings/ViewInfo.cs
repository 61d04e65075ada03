/*
 * Holds a view's identifier, name and column count as plain properties, with no validation on any
 * setter.
 */
using renrorel;
using System;

namespace renrorel.PanelSettings
{
	public class ViewInfo
	{
		private Guid m_id;
		private string m_name;
		private int m_cols;

		public Guid Id
		{
			get { return m_id; }
			set { m_id = value; }
		}
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public int Cols
		{
			get { return m_cols; }
			set { m_cols = value; }
		}
	}
}
