/*
 * Loads a settings XML file from the data folder and serves strings stored per module under
 * modulestrings/module elements. SetModule must be called first to pick the module node.
 * GetString, GetFormatedString and SetString then look up string elements by id inside it, and
 * SaveUpdates writes edits back to the same file. Errors are logged and become empty strings or
 * -1.
 */
using System;
using System.Xml;

namespace renrorel
{
	public class Settings
	{		
		private String			module;	
		/// <summary>
		/// Holds a relative name at first; the constructor prefixes the data folder, so SaveUpdates
		/// writes to the full path.
		/// </summary>
		private String 			settingsFile = @"\toolcfg_settings.xml";
		private XmlDocument		doc;
        private XmlNode			moduleNode;
         	
		public Settings()
		{
			try
			{								
				settingsFile = Config.DataFolder + settingsFile;				
                doc = new XmlDocument();
                doc.XmlResolver = null;
				
                doc.Load(settingsFile);													
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Exception caught: " + ex.Message);
			}

			LANDETROLog.LogInfo("Exiting...");
		}

		public void SetModule(String module)
		{
            try
            {
                // Matches on the id attribute. An unknown module leaves moduleNode null, so later
                // lookups fail and return empty strings.
                String query = @"modulestrings/module[@id=""" + module + @"""]";

                this.moduleNode = this.doc.SelectSingleNode(query);

                this.module = module;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("module=" + module + "; Exception caught: " + ex.Message);
            }
		}

		// Format string with specified [id] with the specified parameters
		public String GetFormatedString(String id, params Object[] args)
		{
			try
			{
				String str = this.GetString(id);				
				// Placeholders in the stored text are filled from args. A missing string yields an
				// empty format and so an empty result.
				return String.Format(str, args);
			}
			catch(Exception ex)
			{							  
				LANDETROLog.LogError("id=" + id + "; Exception caught: " + ex.Message);
			}
		
			return "";
		}

		public String GetString(String id)
		{
			try
			{
				String query = "string[@id=\"" + id + "\"]";

				XmlNode node = moduleNode.SelectSingleNode(query);				
			
				return node.InnerText;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("id=" + id + "; Exception caught: " + ex.Message);
			}
			
			return "";
		}
	
		// Set string for the current module
		public void SetString(String id, String val)
		{
			try
			{
				String query = "string[@id=\"" + id + "\"]";

				XmlNode node = this.moduleNode.SelectSingleNode(query);				
				
				if(null == node)
				{				
					// A new string element gets an id attribute and an empty CDATA child, so the
					// value written below is stored as CDATA.
					node = doc.CreateElement("string");
					XmlCDataSection valNode = doc.CreateCDataSection("");					

					node.AppendChild(valNode);					
					
					XmlAttribute stringId = doc.CreateAttribute("id");
					stringId.InnerText = id;
					node.Attributes.Append(stringId);
					this.moduleNode.AppendChild(node);
				}

				if (node.ChildNodes.Count == 0)
					node.AppendChild(doc.CreateCDataSection(""));
				node.ChildNodes[0].InnerText = val;				
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("id=" + id + "val=" + val + "; Exception caught: " + ex.Message);
			}						
		}	
				
		public long SaveUpdates()
		{
			try
			{
				this.doc.Save(this.settingsFile);
                return 0;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Exception caught: " + ex.Message);
			}
			
            // -1 means the save threw; 0 is success.
            return -1;
		}
	}
}
