/*
 * Looks up display strings by id in an XML string file, limited to one module element chosen with
 * SetModule. GetString and GetFormatedString return "" instead of throwing, so missing ids, a
 * missing module or an unloaded file all give empty text.
 */
using System;


using System.Xml;

namespace renrorel
{
	public class ResStrings
	{
		string module;
		XmlDocument doc;
		XmlNode moduleNode;
		public ResStrings()
		{
			try
			{
				doc = new System.Xml.XmlDocument();
				// A failed load is logged and not rethrown.
				doc.Load(Config.ModuleStringsFile);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exception caught: " +ex.Message);
			}
			LANDETROLog.LogInfo("Exiting...");
		}
	

		public void SetModule( string module)
		{

			try
			{
				// Selects the module element whose id attribute matches; SetModule must run before
				// GetString can find anything.
				string sysstr = "modulestrings/module[@id=\"" + module + "\"]";
				moduleNode = doc.SelectSingleNode(sysstr);
				this.module = module;
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("module=" + module + "; Exception caught: " +ex.Message);

			}
		}
		public string GetFormatedString(string id, params object[] args)
		{

			try
			{
				string str = GetString(id);
				return String.Format(str, args);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("id=" + id + "; Exception caught: " +ex.Message);
			}
			return "";

		}
		/// <summary>
		/// Searches only under the current module node; with no module node the exception is
		/// swallowed and "" is returned.
		/// </summary>
		public string GetString(string id)
		{
			try
			{
				string sysstr = "string[@id=\"" + id + "\"]";
				XmlNode nd = moduleNode.SelectSingleNode(sysstr);
				if (nd == null)
				{
					return "";
				}
				return nd.InnerText;

			}
			catch { }
			return "";

		}

	}
}
