/*
 * Reads and edits an XML configuration document through two cursors, one on a service element
 * under gficomms/sms/services and one on a property element inside a service's properties. Move
 * methods set a cursor and return false when no node matches or when an exception was logged. Get
 * and Set methods act on whatever node the cursor holds, so a Move call has to succeed first.
 * Setters change the XmlDocument passed to the constructor in memory, and no method here saves it.
 * Every method catches and logs exceptions instead of throwing them.
 */
using System;
using System.Xml;

using renrorel.ComputersSettings;
using renrorel.FiltersSettings;

namespace renrorel
{
	/// <summary>
	/// Landetro Comms Services
	/// </summary>
	public class LandetroCommsServices : ILandetroCommsServices
	{
		
		/// <summary>
		/// The document belongs to the caller, so every edit shows up in the caller's instance.
		/// </summary>
		private XmlDocument m_xmlDoc;
        
		/// <summary>
		/// A failed selection assigns null here, so after any failed move the service Get and Set
		/// methods do nothing.
		/// </summary>
		private XmlNode m_xmlCurrentServiceNode;
		/// <summary>
		/// Property moves take the service name as an argument, so this cursor can point into a
		/// different service from m_xmlCurrentServiceNode.
		/// </summary>
		private XmlNode m_xmlCurrentPropertyNode;

		public LandetroCommsServices( XmlDocument xmlDoc )
		{
			m_xmlDoc = xmlDoc;
		}

		public bool MoveFirstService()
		{
			try
			{
				// SelectSingleNode picks the first service element in document order.
				m_xmlCurrentServiceNode = m_xmlDoc.SelectSingleNode("gficomms/sms/services/service");
				if( m_xmlCurrentServiceNode == null ) return false;
 
			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}
			return true;
		}
        
		public bool MoveNextService()
		{
			try
			{
				if( m_xmlCurrentServiceNode == null ) return false;

				// NextSibling returns the next node of any kind, so a comment between service
				// elements would become the cursor.
				m_xmlCurrentServiceNode = m_xmlCurrentServiceNode.NextSibling;
				if( m_xmlCurrentServiceNode == null ) return false;
                    
				
			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}

			return true;
		}
        
        
		public bool MoveToServiceByName( string serviceName )
		{
			try
			{
				// The name goes between double quotes in the XPath, so a name that contains a
				// double quote makes the query invalid; that exception is logged and false is
				// returned.
				m_xmlCurrentServiceNode = m_xmlDoc.SelectSingleNode("gficomms/sms/services/service[@name=\"" + serviceName + "\"]");
				if( m_xmlCurrentServiceNode == null ) return false; 

			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}

			return true;
		}
		public void SetServiceAttribute( string attribute, string val )
		{
			try
			{

				if( m_xmlCurrentServiceNode == null ) 
				{
					LANDETROLog.LogError("No node selected");
					return;
				}


				// If the attribute is missing it is created and appended, otherwise its text is
				// replaced. For example, setting "port" to "25" on an element without that
				// attribute adds port="25".
				XmlAttribute xmlAttr = m_xmlCurrentServiceNode.Attributes[attribute];
				if( xmlAttr == null )
				{
					xmlAttr = m_xmlDoc.CreateAttribute(attribute);
					m_xmlCurrentServiceNode.Attributes.Append(xmlAttr);
				}
				xmlAttr.InnerText = val;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}
			return;
		}
        
		public string GetServiceAttribute( string attribute )
		{
			try
			{

				// The method returns "" when there is no cursor, when the attribute is missing and
				// on error, so an attribute that is present but empty looks the same as one that
				// is absent.
				if( m_xmlCurrentServiceNode == null ) return "";

				XmlAttribute xmlAttr = m_xmlCurrentServiceNode.Attributes[attribute];
				if( xmlAttr == null ) return "";

				return xmlAttr.InnerText;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}

			return "";
		}

		public bool MoveFirstProperty(string serviceName)
		{
			try
			{
				// This positions only the property cursor, on the first property of the named
				// service; the service cursor is left as it was.
				m_xmlCurrentPropertyNode = m_xmlDoc.SelectSingleNode("gficomms/sms/services/service[@name=\"" + serviceName + "\"]/properties/property" );
				if( m_xmlCurrentPropertyNode == null ) return false; 

			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}
			return true;
		}
		
		public bool MoveNextProperty()
		{
			try
			{
				if( m_xmlCurrentPropertyNode == null ) return false;

				m_xmlCurrentPropertyNode = m_xmlCurrentPropertyNode.NextSibling;
				if( m_xmlCurrentPropertyNode == null ) return false;
                    
				
			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}

			return true;
		}
        

		public bool MoveToPropertyByName(string serviceName, string propertyName)
		{
			try
			{
				string selector = "gficomms/sms/services/service[@name=\"" + serviceName + "\"]/properties/property[@name=\"" + propertyName + "\"]";
				m_xmlCurrentPropertyNode = m_xmlDoc.SelectSingleNode(selector);

				if( m_xmlCurrentPropertyNode == null ) return false; 

			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}

			return true;
		}


		public bool MoveToPropertyById(string serviceName, string propertyId)
		{
			try
			{
				string selector = "gficomms/sms/services/service[@name=\"" + serviceName + "\"]/properties/property[@id=\"" + propertyId + "\"]";
				m_xmlCurrentPropertyNode = m_xmlDoc.SelectSingleNode(selector);

				if( m_xmlCurrentPropertyNode == null ) return false; 

			}catch( Exception e )
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
				return false;
			}

			return true;
		}

		public void SetPropertyAttribute( string attribute, string val )
		{
			try
			{

				if( m_xmlCurrentPropertyNode == null ) 
				{
					LANDETROLog.LogError("No node selected");
					return;
				}


				XmlAttribute xmlAttr = m_xmlCurrentPropertyNode.Attributes[attribute];
				if( xmlAttr == null )
				{
					xmlAttr = m_xmlDoc.CreateAttribute(attribute);
					m_xmlCurrentPropertyNode.Attributes.Append(xmlAttr);
				}
				xmlAttr.InnerText = val;


			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}
			return;
		}

		public string GetPropertyAttribute( string attribute )
		{
			try
			{

				if( m_xmlCurrentPropertyNode == null ) return "";

				XmlAttribute xmlAttr = m_xmlCurrentPropertyNode.Attributes[attribute];
				if( xmlAttr == null ) return "";

				return xmlAttr.InnerText;
			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Attribute=" + attribute + "; Exception caught: " + e.Message);
			}

			return "";
		}

		public void SetPropProperty( string property, string val )
		{
			try
			{

				if( m_xmlCurrentPropertyNode == null ) return;


				// The property argument is an XPath relative to the current property element;
				// normally it is a child element name.
				XmlNode xmlElem = m_xmlCurrentPropertyNode.SelectSingleNode(property);
				if( xmlElem == null )
				{
					// A missing child is created with an empty CDATA section, so the value is
					// written as CDATA. For example, SetPropProperty("value", "x") on an empty
					// property gives <value><![CDATA[x]]></value>.
					xmlElem = m_xmlDoc.CreateElement(property);
					XmlCDataSection cdata = m_xmlDoc.CreateCDataSection("");
					xmlElem.AppendChild(cdata);
					m_xmlCurrentPropertyNode.AppendChild(xmlElem);

				}
				if( xmlElem.ChildNodes.Count == 0 )
					xmlElem.AppendChild(m_xmlDoc.CreateCDataSection(""));
				// Only the first child node receives the value; if an existing element starts with
				// some other node, only that node's text changes.
				xmlElem.ChildNodes[0].InnerText = val;


			}
			catch( Exception e )
			{
				LANDETROLog.LogError("Property=" + property + "; Exception caught: " + e.Message);
			}
			return;
		}

		public string GetPropProperty( string property )
		{
			try
			{

				if( m_xmlCurrentPropertyNode == null ) return "";

				XmlNode xmlElem = m_xmlCurrentPropertyNode.SelectSingleNode(property);
				if( xmlElem == null ) return "";

				// InnerText joins the text of all descendants, so CDATA and plain text children
				// both come back as one string.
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
