using System;
using System.Xml;

namespace renrorel
{
	/// <summary>
	/// Landetro Comms Templates: the message templates of toolcfg_gficomms.xml (gficomms/sms/templates/template).
	/// </summary>
	public class LandetroCommsTemplates : ILandetroCommsTemplates
	{
		private XmlDocument m_xmlDoc;
		private XmlNode m_xmlCurrentTemplateNode;

		public LandetroCommsTemplates( XmlDocument xmlDoc )
		{
			m_xmlDoc = xmlDoc;
		}

		public bool MoveFirstTemplate()
		{
			try
			{
				m_xmlCurrentTemplateNode = m_xmlDoc.SelectSingleNode("gficomms/sms/templates/template");
				if( m_xmlCurrentTemplateNode == null ) return false;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}
			return true;
		}

		public bool MoveNextTemplate()
		{
			try
			{
				if( m_xmlCurrentTemplateNode == null ) return false;

				m_xmlCurrentTemplateNode = m_xmlCurrentTemplateNode.NextSibling;
				if( m_xmlCurrentTemplateNode == null ) return false;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}
			return true;
		}

		public bool MoveToTemplateByName( string templateName )
		{
			try
			{
				m_xmlCurrentTemplateNode = m_xmlDoc.SelectSingleNode("gficomms/sms/templates/template[@name=\"" + templateName + "\"]");
				if( m_xmlCurrentTemplateNode == null ) return false;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}
			return true;
		}

		public void SetTemplateAttribute( string attribute, string val )
		{
			try
			{
				if( m_xmlCurrentTemplateNode == null )
				{
					LANDETROLog.LogError("No node selected");
					return;
				}

				XmlAttribute xmlAttr = m_xmlCurrentTemplateNode.Attributes[attribute];
				if( xmlAttr == null )
				{
					xmlAttr = m_xmlDoc.CreateAttribute(attribute);
					m_xmlCurrentTemplateNode.Attributes.Append(xmlAttr);
				}
				xmlAttr.InnerText = val;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}
		}

		public string GetTemplateAttribute( string attribute )
		{
			try
			{
				if( m_xmlCurrentTemplateNode == null ) return "";

				XmlAttribute xmlAttr = m_xmlCurrentTemplateNode.Attributes[attribute];
				if( xmlAttr == null ) return "";

				return xmlAttr.InnerText;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}
			return "";
		}

		public void SetTemplateProperty( string property, string val )
		{
			try
			{
				if( m_xmlCurrentTemplateNode == null ) return;

				XmlNode xmlElem = m_xmlCurrentTemplateNode.SelectSingleNode(property);
				if( xmlElem == null )
				{
					xmlElem = m_xmlDoc.CreateElement(property);
					xmlElem.AppendChild(m_xmlDoc.CreateCDataSection(""));
					m_xmlCurrentTemplateNode.AppendChild(xmlElem);
				}
				if( xmlElem.ChildNodes.Count == 0 )
					xmlElem.AppendChild(m_xmlDoc.CreateCDataSection(""));
				xmlElem.ChildNodes[0].InnerText = val;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Property=" + property + "; Exception caught: " + e.Message);
			}
		}

		public string GetTemplateProperty( string property )
		{
			try
			{
				if( m_xmlCurrentTemplateNode == null ) return "";

				XmlNode xmlElem = m_xmlCurrentTemplateNode.SelectSingleNode(property);
				if( xmlElem == null ) return "";

				return xmlElem.InnerText;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Property=" + property + "; Exception caught: " + e.Message);
			}
			return "";
		}
	}
}
