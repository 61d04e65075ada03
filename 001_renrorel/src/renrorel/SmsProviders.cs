/*
 * Loads an XML file of SMS provider entries from the data folder and lets callers step through,
 * look up, add, edit and remove Provider elements in memory; SaveUpdates writes the document back.
 * The field curNode acts as a cursor: the Move and Add methods set it, and GetProperty,
 * SetProperty and RemoveCurrentProvider act on it. Most methods catch exceptions, log them through
 * LANDETROLog and return 0, false or -1 instead of throwing; GetProperty has no catch. nextId
 * mirrors the section's nextid attribute and supplies ids for new providers.
 */
using System;

using System.Xml;

namespace renrorel
{
	public class SmsProviders
	{
		/// <summary>
		/// If loading failed in the constructor, nodes is null; the resulting exception is logged
		/// and 0 is returned.
		/// </summary>
		public long Count
		{
			get
			{
				try
				{
					return nodes.Count;
				}

				catch (Exception e)
				{
					LANDETROLog.LogError("Exception caught: "+e.Message);
				}

				return 0;
			}
		}

		private XmlNodeList nodes;
		private XmlNode curNode;
		private XmlDocument doc;
		private int index;

		private long nextId;

		/// <summary>
		/// Starts with a backslash because the constructor appends it to Config.DataFolder;
		/// afterwards it holds the full path that SaveUpdates reuses.
		/// </summary>
		private string providersFile = @"\toolcfg_smsproviders.xml";

		public SmsProviders()
		{
			try
			{
                providersFile = Config.DataFolder + providersFile;
				doc = new XmlDocument();
				doc.Load(providersFile);

				
				XmlNode nextIdNode = doc.SelectSingleNode(
						"SELMConfiguration/Configuration[@Section=\"SmsProviders\"]");
				// A missing section or nextid attribute throws here; the exception is caught
				// below, and nodes stays unset.
				nextId = Convert.ToInt64(nextIdNode.Attributes["nextid"].InnerText);

				string fullName = "SELMConfiguration/Configuration[@Section=\"SmsProviders\"]/Provider";

				// Only Count, MoveFirstProvider and MoveNextProvider use this list; the other
				// lookups query doc directly.
				nodes = doc.SelectNodes(fullName);
				index = 0;
				curNode = null;
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}
			LANDETROLog.LogInfo("Exiting...");
		}

		public long MoveFirstProvider()
		{
			try
			{
				// An empty list returns 0 and leaves index and curNode unchanged.
				if (Count < 1)
					return 0;
				index = 0;
				curNode = nodes[0];
				return Convert.ToInt32(curNode.Attributes["id"].InnerText);
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}

			return 0;
		}

		public long MoveNextProvider()
		{
			try
			{
				// Pre-increment: with 3 providers and index 2, index becomes 3, which equals
				// Count, so 0 is returned and curNode still points at the last provider.
				if (++index >= Count)
					return 0;

				curNode = nodes[index];
				return Convert.ToInt32(curNode.Attributes["id"].InnerText);
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}

			return 0;

		}

		/// <summary>
		/// name is evaluated as an XPath relative to the current provider; a missing child yields
		/// "".
		/// </summary>
		public string GetProperty(string name)
		{
			XmlNode node = curNode.SelectSingleNode(name);

			if (node == null)
				return "";
			
			return node.InnerText;
		}

		public void SetProperty(string name, string val)
		{
			try
			{
				XmlNode node = curNode.SelectSingleNode(name);

				// A missing child element is created with an empty CDATA section, and an existing
				// element with no children gets one too, so the value is written to the element's
				// first child node.
				if (node == null)
				{
					node = doc.CreateElement(name);
					XmlCDataSection cdataSection =  doc.CreateCDataSection("");
					node.AppendChild(cdataSection);

					curNode.AppendChild(node);
				}

				if (node.ChildNodes.Count == 0)
					node.AppendChild(doc.CreateCDataSection(""));

				node.ChildNodes[0].InnerText = val;
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("name="+name+"val="+val+"; Exception caught: " + e.Message);
			}

		}

		public long MoveToProviderByName(string name)
		{
			try
			{
				// Both sides are upper-cased with the invariant culture, so the name match ignores
				// case.
				string uname = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

				string fullName = "SELMConfiguration/Configuration[@Section=\"SmsProviders\"]/Provider";

				
				try
				{
					// Starts at the first Provider and walks the following siblings; a sibling
					// with no ProviderName child is passed over.
					curNode = doc.SelectSingleNode(fullName);

					while (curNode != null)
					{
						XmlNode providerNode = curNode.SelectSingleNode("ProviderName");

						if (providerNode != null && uname == providerNode.InnerText.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
							break;

						curNode = curNode.NextSibling;
					}

					// No match leaves curNode null and returns 0.
					if (curNode == null)
						return 0;

					return Convert.ToInt64(curNode.Attributes["id"].InnerText);

				}

				catch (System.Xml.XPath.XPathException e)
				{
					LANDETROLog.LogError("Exception caught: " + e.Message);

				}

				if (curNode == null)
					return 0;

				return Convert.ToInt64(curNode.Attributes["id"].InnerText);
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("name="+name+"; Exception caught: " + e.Message);
			}

			return 0;

		}

		public bool MoveToProviderById(long id)
		{
			try
			{
				// Matches the id attribute text exactly against the decimal form of id, so an
				// attribute of "07" would not match 7.
				string fullName = "SELMConfiguration/Configuration[@Section=\"SmsProviders\"]/Provider[@id=\"" +
					Convert.ToString(id) + "\"]";
				curNode = doc.SelectSingleNode(fullName);

				if (curNode == null)
					return false;

				return true;
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("id=" + Convert.ToString(id) + "; Exception caught: " + e.Message);
			}

			return false;
		}

		/// <summary>
		/// Example: with nextid="5", the new Provider gets id "5", the attribute becomes "6" and 5
		/// is returned. The new element becomes the cursor and has no children until SetProperty
		/// adds them.
		/// </summary>
		public long AddProvider()
		{
			try
			{
				XmlNode providersNode = doc.SelectSingleNode(
						"SELMConfiguration/Configuration[@Section=\"SmsProviders\"]");

				XmlNode node = doc.CreateElement("Provider");

				XmlAttribute idAttr = doc.CreateAttribute("id");
				
				idAttr.InnerText = Convert.ToString(nextId++);

				node.Attributes.Append(idAttr);

				providersNode.AppendChild(node);

				providersNode.Attributes["nextid"].InnerText = Convert.ToString(nextId);
				curNode = node;

				return nextId - 1;
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}

			return 0;

		}

		public void RemoveCurrentProvider()
		{
			try
			{
				// curNode still refers to the detached element afterwards. The file on disk is
				// unchanged until SaveUpdates runs.
				curNode.ParentNode.RemoveChild(curNode);
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}

		}

		public long SaveUpdates()
		{
			try
			{
				// Writes the whole in-memory document over the file; returns 0 on success and -1
				// after logging a failure.
				doc.Save(providersFile);
				return 0;
			}

			catch (Exception e)
			{
				LANDETROLog.LogError("Exception caught: " + e.Message);
			}

			return -1;

		}
	}
}
