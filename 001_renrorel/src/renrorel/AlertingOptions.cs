/*
 * Loads an XML configuration file from the data folder and exposes its "AlertingOptions" section
 * for reading and editing: named options under that section, plus a list of email server entries.
 * Server entries are reached through a cursor. MoveFirstMailServer, MoveNextMailServer,
 * MoveToMailServerById or AddMailServer select the current server, and the mail server property
 * methods then act on that node. Edits stay in memory until SaveUpdates writes the document back
 * and records a config-file change. Failures are logged rather than thrown, so callers get empty
 * strings, zero or -1 instead.
 */
using System;
using System.Xml;
using renrorel.ChangeTracking;

namespace renrorel
{
	public class AlertingOptions
	{
		/// <summary>
		/// Holds a relative name at first; the constructor prefixes the data folder, so afterwards
		/// this is the full path that SaveUpdates writes to.
		/// </summary>
		private String		alertFile	= @"\toolcfg_alertingoptions.xml";
        /// <summary>
        /// Cursor position within mailServers, used only by MoveFirstMailServer and
        /// MoveNextMailServer.
        /// </summary>
        private int			index;
		/// <summary>
		/// Next server id to hand out. It is seeded from the "nextid" attribute of EmailServers,
		/// and AddMailServer keeps that attribute in step with it.
		/// </summary>
		private long		nextId;
		private XmlNodeList	mailServers;
		private XmlNode		confNode;
		/// <summary>
		/// The server node that the mail server property methods and RemoveCurrentMailServer act
		/// on; it stays null until a move or add method sets it.
		/// </summary>
		private XmlNode		curMailServer;
		private XmlDocument	doc;

		public AlertingOptions()
		{
			// Any failure here is only logged and leaves later fields null; the other methods then
			// fail inside their own try blocks and return their defaults.
			try
			{																
				LANDETROLog.LogInfo("Creating alerting options ...");
                				
				alertFile = Config.DataFolder + alertFile;
				
				doc = new XmlDocument();
				// With no resolver, loading does not fetch external resources such as DTDs.
				doc.XmlResolver = null;
				doc.Load(alertFile);
				
				confNode = this.doc.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]");
			
				mailServers = this.doc.SelectNodes(   "SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]"
												  + "/EmailServers/Server");
				
				XmlNode mailServersNode = this.doc.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]/EmailServers");
				// If the nextid attribute is missing, the exception lands in the catch and nextId
				// stays 0.
				this.nextId = Convert.ToInt64(mailServersNode.Attributes["nextid"].InnerText);								
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
			}

			LANDETROLog.LogInfo("Exiting...");
		}
		
		// Return the text of the [name] option in the xml file
		public String GetProperty(String name)
		{
			try
			{								
				// The name is used as an XPath relative to the section node, so it may reach a
				// nested element as well as a direct child.
				XmlNode node = confNode.SelectSingleNode(name);
				if (null == node )
				{
					// A missing option yields an empty string, the same result as an option whose
					// text is empty.
					return "";
				}
				
				
				return node.InnerText;							
			}
			catch(Exception ex)
			{
				LANDETROLog.LogWarning("property name=" + name + "Exception caught: " + ex.Message);
			}
		
			return "";
		}
		
		public void SetProperty(String name, String val)
		{
			try
			{
				XmlNode node = confNode.SelectSingleNode(name);				
				if (null == node)
				{				
					// A new option gets an empty CDATA child, so the value written below is stored
					// as CDATA.
					node = doc.CreateElement(name);
					XmlCDataSection valNode = doc.CreateCDataSection("");					

					node.AppendChild(valNode);
					confNode.AppendChild(node);
				}

				// An existing empty element such as <x/> needs a child before the value can be set
				// through ChildNodes[0].
				if (node.ChildNodes.Count == 0)
					node.AppendChild(doc.CreateCDataSection(""));
				// Only the first child is written, so any further children keep their content.
				node.ChildNodes[0].InnerText = val;												
			}
			catch(Exception ex)
			{
				LANDETROLog.LogWarning("Property name=" + name + "; val=" + val + "Exception caught: " + ex.Message);
			}
		}
		
		public long MailServersCount
		{
			get
			{
                try
                {
                    return this.mailServers.Count;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogWarning("Exception caught: " + ex.Message);
                }
                return 0;				
			}
		}

		public long MoveFirstMailServer()
		{
            try
            {
                LANDETROLog.LogInfo("Selecting first mail server ...");
                // An empty list returns 0 without moving the cursor; 0 is also what an error
                // returns.
                if (this.MailServersCount < 1)
                {
                    return 0;
                }
                this.index = 0;
                this.curMailServer = this.mailServers[0];

                // The id attribute is returned as the server's identity.
                return Convert.ToInt32(this.curMailServer.Attributes["id"].InnerText);            
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Exception caught: " + ex.Message);
            }

            return 0;
		}

		public long MoveNextMailServer()
		{
            try
            {
                // The index advances before the bound check. With 3 servers, after
                // MoveFirstMailServer (index 0), two calls return the ids of entries 1 and 2, and
                // the third returns 0.
                ++this.index;
                if (this.index >= this.MailServersCount)
                {
                    return 0;
                }
                this.curMailServer = this.mailServers[this.index];

                return Convert.ToInt32(this.curMailServer.Attributes["id"].InnerText);            
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Exception caught: " + ex.Message);
            }

            return 0;
		}

		public long AddMailServer()
		{
			try
			{
				XmlNode mailServersNode = 
					this.doc.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]/EmailServers");
				
				XmlNode mailServerNode = this.doc.CreateElement("Server");
				XmlAttribute mailServerIdAttrib = this.doc.CreateAttribute("id");
				// Post-increment: with nextId 5, the new server gets id "5" and nextId becomes 6.
				// The 6 is also written to the nextid attribute, so a save persists it.
				mailServerIdAttrib.InnerText = Convert.ToString(this.nextId++);

				mailServerNode.Attributes.Append(mailServerIdAttrib);
				mailServersNode.AppendChild(mailServerNode);
				mailServersNode.Attributes["nextid"].InnerText = Convert.ToString(this.nextId);
				this.curMailServer = mailServerNode;

				// The list is re-queried so MailServersCount and the cursor methods see the new
				// server, which is appended last.
				this.mailServers = this.doc.SelectNodes(  "SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]"
														+ "/EmailServers/Server");

				// nextId was already incremented, so this is the id just assigned.
				return this.nextId-1;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Exception caught: " + ex.Message);
			}

			return 0;
		}

		public void RemoveCurrentMailServer()
		{
            try
            {
                this.curMailServer.ParentNode.RemoveChild(this.curMailServer);
                // The list is re-queried so counts and cursor indices no longer include the
                // removed server.
                this.mailServers = this.doc.SelectNodes(  "SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]"
                                                        + "/EmailServers/Server");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception caught: " + ex.Message);
            }
        }

		public String GetMailServerProperty(String name)
		{
			try
			{
				XmlNode node = this.curMailServer.SelectSingleNode(name);				
			
				if(null == node)
				{				
					return "";
				}

				return node.InnerText;			
			}
			catch(Exception ex)
			{
				LANDETROLog.LogWarning("Property=" + name + "Exception caught: " + ex.Message);
			}

			return "";
		}

		public void SetMailServerProperty(String name, String val)
		{
			try
			{
				XmlNode node = this.curMailServer.SelectSingleNode(name);				
				
				if(null == node)
				{				
					node = doc.CreateElement(name);
					XmlCDataSection valNode = doc.CreateCDataSection("");					
					
					node.AppendChild(valNode);
					this.curMailServer.AppendChild(node);
				}
				
				if (node.ChildNodes.Count == 0)
					node.AppendChild(doc.CreateCDataSection(""));
				node.ChildNodes[0].InnerText = val;				
			}
			catch(Exception ex)
			{
				LANDETROLog.LogWarning("Property=" + name +";Val=" + val + "Exception caught: " + ex.Message);
			}						
		}
		
		public int SaveUpdates()
		{
			try
			{
				this.doc.Save(this.alertFile);
                // Reached only after the save succeeded; it records a config-file change under
                // this name with ChangeInfoMgr.
                ChangeInfoMgr.MarkAsChanged("toolcfg_alertingoptions", ChangeType.CfgFileAltered);
                return 0;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Exception caught: " + ex.Message);
			}
			
            // -1 means the save or the change record threw; 0 is success.
            return -1;
		}

        public bool MoveToMailServerById(long id)
        {
            // The id is matched as attribute text, so id 7 builds Server[@id="7"].
            String path = "SELMConfiguration/Configuration[@Section=\"AlertingOptions\"]/EmailServers/Server[@id=\""
                                                                                    + Convert.ToString(id) + @"""]";

            this.curMailServer = this.doc.SelectSingleNode(path);
            
            // On a miss the cursor becomes null, so the mail server property methods return their
            // defaults until another server is selected.
            if (this.curMailServer == null)
            {
                return false;
            }
            
            return true;
        }
	}
}
