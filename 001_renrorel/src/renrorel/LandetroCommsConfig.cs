/*
 * Cursor over the option elements under gficomms/sms/config in a shared XmlDocument. Callers
 * position it with MoveFirstOption, MoveNextOption or MoveToOptionByName, then read or write
 * attributes of the current option. Edits change only the in-memory document; they reach disk when
 * the document's owner saves it.
 */
using System;
using System.Xml;

namespace renrorel
{
	public class LandetroCommsConfig : ILandetroCommsConfig
	{
		private XmlDocument m_xmlDoc;
		/// <summary>
		/// Null means no current option; in that state attribute reads return "" and writes do
		/// nothing.
		/// </summary>
		private XmlNode m_xmlCurrentOptionNode;

		public LandetroCommsConfig( XmlDocument xmlDoc )
		{
			m_xmlDoc = xmlDoc;
		}

		//---------------------------------------------------------------------

		public bool MoveFirstOption( )
		{
			try
			{
				// Selects the first matching option, or leaves the cursor null when there is none.
				m_xmlCurrentOptionNode	= m_xmlDoc.SelectSingleNode( "gficomms/sms/config/option" );

				if( m_xmlCurrentOptionNode == null )
					return false;
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
				return false;
			}

			return true;
		}

		//---------------------------------------------------------------------

		public bool MoveNextOption( )
		{
			try
			{
				if( m_xmlCurrentOptionNode == null )
					return false;

				// Moves to the next sibling node of any kind, not only option elements. Past the
				// last one the cursor becomes null, and further calls keep returning false until
				// it is positioned again.
				m_xmlCurrentOptionNode	= m_xmlCurrentOptionNode.NextSibling;

				if( m_xmlCurrentOptionNode == null )
					return false;
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
				return false;
			}

			return true;
		}

		//---------------------------------------------------------------------

		public bool MoveToOptionByName( string optionName )
		{
			try
			{
				// The name is placed inside double quotes in the XPath, so a name containing a
				// double quote makes the query fail, which is logged and returns false.
				m_xmlCurrentOptionNode = m_xmlDoc.SelectSingleNode( String.Format( "gficomms/sms/config/option[@name=\"{0}\"]", optionName ) );

				if( m_xmlCurrentOptionNode == null )
					return false;
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Exception caught: " + ex.Message);
				return false;
			}

			return true;
		}

		//---------------------------------------------------------------------

		public void SetOptionAttribute( string attribute, string val )
		{
			try
			{
				if( m_xmlCurrentOptionNode == null )
					return;

				// A missing attribute is created and appended, so this both adds and updates.
				XmlAttribute xmlAttr = m_xmlCurrentOptionNode.Attributes[ attribute ];

				if( xmlAttr == null )
				{
					xmlAttr = m_xmlDoc.CreateAttribute( attribute );

					m_xmlCurrentOptionNode.Attributes.Append( xmlAttr );
				}

				xmlAttr.InnerText	= val;
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + ex.Message);
			}
		}

		//---------------------------------------------------------------------

		public string GetOptionAttribute( string attribute )
		{
			// Returns "" when there is no current option, when the attribute is missing or when an
			// error occurs, so these cases cannot be told apart from an attribute whose value is
			// empty.
			try
			{
				if( m_xmlCurrentOptionNode == null )
					return "";

				XmlAttribute xmlAttr = m_xmlCurrentOptionNode.Attributes[ attribute ];

				if( xmlAttr == null )
					return "";

				return xmlAttr.InnerText;
			}
			catch( Exception ex )
			{
                LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + ex.Message);
			}

			return "";
		}
	}
}
