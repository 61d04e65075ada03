/*
 * Loads branding.xml from the general folder once at construction and answers lookups of child
 * elements under its Branding configuration section.
 */
using System.Xml;
using System;

namespace renrorel
{
	public class Branding
	{
		#region Member Vars
		private XmlNode nodeMain = null;
		private XmlDocument doc = null;
        private string brandingFile = @"\branding.xml";
		#endregion

		#region Construction
		public Branding()
		{
            try
            {
                brandingFile = Config.GeneralFolder + brandingFile;
                doc = new XmlDocument();
                doc.Load(brandingFile);
                nodeMain = doc.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"Branding\"]");
            }
            catch (Exception exc)
            {
                // A load failure is only logged; nodeMain stays null and the object is still
                // constructed.
                LANDETROLog.LogException(exc);
            }

			LANDETROLog.LogInfo("Exiting...");	
		}
		#endregion

		#region Member Functions

		public string GetProperty(string name)
		{
			try
			{
				// With nodeMain null this throws, and the catch logs it and returns "", as for a
				// missing element.
				XmlNode nodeProp = nodeMain.SelectSingleNode(name);
				if (nodeProp == null)
					return "";
				return nodeProp.InnerText;
			}
			catch (Exception exc)
			{
				LANDETROLog.LogException(exc);
			}

			return "";
		}
		#endregion
	}
}
