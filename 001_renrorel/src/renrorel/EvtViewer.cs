/*
 * Loads filter settings from an XML file in Config.DataFolder and exposes them as a three-level
 * cursor hierarchy: a category id yields Groups, the current group yields Filters, and the current
 * filter yields Lines. Each level keeps a current node plus an index into the node list captured
 * by its MoveFirst method, and MoveNext returns the next id or 0 at the end. GetProperty and
 * SetProperty read and write child elements of the current node. Every edit changes only the
 * in-memory document until SaveUpdates writes it back. New ids come from a nextId counter
 * attribute kept on each container element.
 */
using System;
using System.Xml;
using System.Collections;

namespace renrorel
{
	public class EvtViewer
	{
		/// <summary>
		/// The EvtViewerFilters section; null when loading failed or the section is absent, in
		/// which case the indexer returns null.
		/// </summary>
		protected XmlNode _RootNode;
		protected XmlDocument _XmlDoc;
		/// <summary>
		/// One Groups object per category id, so repeated indexer calls share the same cursor
		/// state.
		/// </summary>
		protected Hashtable _Groups;
	    /// <summary>
	    /// Appended to Config.DataFolder in the constructor, which is why it starts with a
	    /// backslash.
	    /// </summary>
	    protected string _XmlFile = "\\toolcfg_filters.xml";
		
		public EvtViewer()
		{
			// A missing or unparsable file is logged and leaves _RootNode null instead of
			// throwing.
			try
			{
			    _XmlFile = Config.DataFolder + _XmlFile;
				_XmlDoc = new XmlDocument();
				_XmlDoc.Load(_XmlFile);
				_Groups = new Hashtable();

				string xpath = string.Format("SELMConfiguration/Configuration[@Section=\"EvtViewerFilters\"]");
				_RootNode = _XmlDoc.SelectSingleNode(xpath);
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns 0 after a successful save and -1 if saving throws.
		/// </summary>
		public long SaveUpdates()
		{
			try
			{
				_XmlDoc.Save(_XmlFile);
				return 0;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
			}
			return -1;
		}

		/// <summary>
		/// Quotes a string as an XPath 1.0 literal, which has no escape characters. Text without
		/// double quotes is wrapped in them, text without single quotes in those, and text with
		/// both is split at each double quote and rebuilt with concat, e.g. a"b'c becomes
		/// concat("a",'"',"b'c"). Null is treated as empty.
		/// </summary>
		private static string XPathLiteral(string s)
		{
			if(s == null) s = "";
			if(s.IndexOf('"') < 0)
			{
				return "\"" + s + "\"";
			}
			if(s.IndexOf('\'') < 0)
			{
				return "'" + s + "'";
			}
			return "concat(\"" + s.Replace("\"", "\",'\"',\"") + "\")";
		}

		public Groups this[int idCategory]
		{
			get
			{
				if(_RootNode == null)
				{
					return null;
				}
				if(_Groups[idCategory] != null)
				{
					return _Groups[idCategory] as Groups;
				}
				string xpath = string.Format("Node[@nodeId=\"{0}\"]/Groups",idCategory);
				XmlNode xnode = _RootNode.SelectSingleNode(xpath);
				if(xnode==null)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Failed to get the groups from category {0}",idCategory);
					return null;
				}
				Groups _Cats = new Groups(_XmlDoc,xnode);
				_Groups.Add(idCategory,_Cats);
				return _Cats;
			}			
		}

		/// <summary>
		/// Cursor over the Group children of one category's Groups element.
		/// </summary>
		public class Groups
		{
			protected XmlDocument _XmlDoc;
			protected XmlNodeList _GroupsNode;
			protected XmlNode _GroupsMainNode;
			/// <summary>
			/// _Index points into _GroupsNode, the list captured by MoveFirstGroup; _CurrentNode is
			/// the group that properties, Filters and AddGroup act on.
			/// </summary>
			protected int _Index;
			protected XmlNode _CurrentNode;
			protected Filters _Filters;
			/// <summary>
			/// Set whenever the current group changes so the Filters property builds a cursor for
			/// the new group instead of returning the old one.
			/// </summary>
			protected bool _ResetFilters;
			
			internal Groups(XmlDocument xmlDoc, XmlNode node)
			{
				_XmlDoc = xmlDoc;
				_GroupsMainNode = node;
				_Index=0;
				_CurrentNode = null;
			}

			/// <summary>
			/// Must run before MoveNextGroup, which returns 0 while _GroupsNode is null. With no
			/// groups the list yields no node, reading its id throws, and the logged result is 0.
			/// Generated ids start at 1, so 0 means no group.
			/// </summary>
			public int MoveFirstGroup()
			{
				try
				{
					_Index=0;
					_GroupsNode = _GroupsMainNode.SelectNodes("Group");
					_CurrentNode = _GroupsNode[_Index];
					_ResetFilters = true;
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			public int MoveNextGroup()
			{
				try
				{
					// The index is incremented before the bound check, so past the end each call
					// keeps returning 0 and the current node stays on the last group.
					if(_GroupsNode==null || ((++_Index)>=_GroupsNode.Count) )
					{
						return 0;
					}
					
					_CurrentNode = _GroupsNode[_Index];
					_ResetFilters = true;
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			/// <summary>
			/// Jumps to a group by id without touching _Index or the list, so a later MoveNextGroup
			/// continues from the old position. On a miss the current node becomes null;
			/// GetProperty then returns "" and SetProperty does nothing.
			/// </summary>
			public bool MoveToGroupById(int id)
			{
				try
				{
					string xpath = string.Format("Group[@id=\"{0}\"]",id);
					_CurrentNode = _GroupsMainNode.SelectSingleNode(xpath);
					_ResetFilters = true;
					if(_CurrentNode == null)
					{
						return false;
					}
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"id="+Convert.ToString(id)+"; Exception caught: " + ex.Message);
				}
				return false;
			}

			/// <summary>
			/// Matches a group whose Name child text equals name exactly; the first match in
			/// document order becomes current.
			/// </summary>
			public bool MoveToGroupByName(string name)
			{
				try
				{
					string xpath = string.Format("Group[Name={0}]",XPathLiteral(name));
					_CurrentNode = _GroupsMainNode.SelectSingleNode(xpath);
					_ResetFilters = true;
					if(_CurrentNode == null)
					{
						return false;
					}
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"name="+name+"; Exception caught: " + ex.Message);
				}
				return false;
			}

			/// <summary>
			/// The name is evaluated as an XPath relative to the current group, so "Name" reads
			/// that child element's text. Either a missing group or a missing node gives "".
			/// </summary>
			public string GetProperty(string name)
			{
				if(_CurrentNode==null)
				{
					return "";
				}

				XmlNode node = _CurrentNode.SelectSingleNode(name);
				if(node == null)
				{
					return "";
				}
				return node.InnerText;
			}
			
			/// <summary>
			/// The name is used both as an XPath and as the element name to create, so it must be a
			/// plain element name. A missing element is created holding an empty CDATA section, and
			/// the value is written into the element's first child.
			/// </summary>
			public void SetProperty(string name,string val)
			{
				try
				{
					if(_CurrentNode==null)
					{
						return;
					}
					
					XmlNode proper = _CurrentNode.SelectSingleNode(name);
					if(proper == null)
					{
						proper = _XmlDoc.CreateElement(name);
						XmlCDataSection data = _XmlDoc.CreateCDataSection("");
						proper.AppendChild(data);
						_CurrentNode.AppendChild(proper);
					}
					// An existing but empty element also gets a CDATA section so that
					// ChildNodes[0] below exists.
					if(proper.ChildNodes.Count == 0)
					{
						proper.AppendChild(_XmlDoc.CreateCDataSection(""));
					}
					proper.ChildNodes[0].InnerText = val;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"name="+name+"val="+val+"; Exception caught: " + ex.Message);
				}
			}
			
			/// <summary>
			/// Builds a Filters cursor over the current group's Filters element, creating that
			/// element if needed, and reuses it until the current group changes. A current group
			/// must be selected first.
			/// </summary>
			public Filters Filters
			{
				get
				{
					if(_Filters == null || _ResetFilters)
					{
						_ResetFilters = false;
						XmlNode node = _CurrentNode.SelectSingleNode("Filters");
						if(node == null)
						{
							node = _XmlDoc.CreateElement("Filters");
							_CurrentNode.AppendChild(node);
						}
						_Filters = new Filters(this,_XmlDoc,node);
					}
					return _Filters;
				}
			}

			/// <summary>
			/// Appends a new Group, makes it current, gives it the next id and a Name, and returns
			/// that id, or 0 if any step throws.
			/// </summary>
			public int AddGroup(string name)
			{
				try
				{
					XmlNode xnode = _XmlDoc.CreateElement("Group");
					_GroupsMainNode.AppendChild(xnode);
					_CurrentNode = xnode;

					XmlAttribute attrib = _XmlDoc.CreateAttribute("id");
					xnode.Attributes.Append(attrib);
					attrib.InnerText = this.GetNextGroupId();
					
					SetProperty("Name",name);
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			/// <summary>
			/// Returns the value of the container's nextId attribute and stores that value plus
			/// one; with no attribute the id is 1 and nextId becomes 2. E.g. nextId="7" returns "7"
			/// and stores "8". DeleteGroup leaves the counter alone, so ids are not reused.
			/// </summary>
			private string GetNextGroupId()
			{
				int id = 1;
				XmlAttribute attrib;
				if(_GroupsMainNode.Attributes["nextId"] != null )
				{
					id = Convert.ToInt32(_GroupsMainNode.Attributes["nextId"].InnerText);
					_GroupsMainNode.Attributes["nextId"].InnerText = (id+1).ToString();		
				}
				else
				{
					attrib = _XmlDoc.CreateAttribute("nextId");
					_GroupsMainNode.Attributes.Append(attrib);					
					attrib.InnerText = (id+1).ToString();
				}
				return id.ToString();
			}

			/// <summary>
			/// Removes the group with this id, including its filters; returns false if no group
			/// matched or removal threw.
			/// </summary>
			public bool DeleteGroup(int id)
			{
				try
				{
					string xpath = String.Format("Group[@id=\"{0}\"]",id);
					XmlNode nd = _GroupsMainNode.SelectSingleNode(xpath);
					if(nd!=null)
					{
						nd.ParentNode.RemoveChild(nd);
						return true;
					}
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception: "+ex.Message);
				}
				return false;
			}
			/// <summary>
			/// Lets Filters.MoveFilterToGroup look up sibling groups under the same Groups element.
			/// </summary>
			internal XmlNode GetGroupsMainNode()
			{
				return _GroupsMainNode;
			}
		}

		/// <summary>
		/// Cursor over the Filter children of one group, following the same pattern as Groups one
		/// level down. It keeps its parent Groups so that filters can be moved to another group.
		/// </summary>
		public class Filters
		{
			protected XmlDocument _XmlDoc;
			protected XmlNodeList _FiltersNodes;
			protected XmlNode _FiltersMainNode;
			protected int _Index;
			protected XmlNode _CurrentNode;
			protected Lines _Lines;
			/// <summary>
			/// Set whenever the current filter changes so the Lines property builds a cursor for
			/// the new filter.
			/// </summary>
			protected bool _ResetLines;
			protected Groups _ParentGroups;

			internal Filters(Groups groups, XmlDocument xmlDoc, XmlNode node)
			{
				_XmlDoc = xmlDoc;
				_FiltersMainNode = node;
				_Index=0;
				_CurrentNode = null;
				_ParentGroups = groups; 
			}

			public int MoveFirstFilter()
			{
				try
				{
					_Index=0;
					_FiltersNodes = _FiltersMainNode.SelectNodes("Filter");
					_CurrentNode = _FiltersNodes[_Index];
					_ResetLines = true;
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			public int MoveNextFilter()
			{
				try
				{
					if(_FiltersNodes==null || ((++_Index)>=_FiltersNodes.Count) )
					{
						return 0;
					}
					_ResetLines = true;
					_CurrentNode = _FiltersNodes[_Index];
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			public bool MoveToFilterById(int id)
			{
				try
				{
					string xpath = string.Format("Filter[@id=\"{0}\"]",id);
					_CurrentNode = _FiltersMainNode.SelectSingleNode(xpath);
					_ResetLines = true;
					if(_CurrentNode == null)
					{
						return false;
					}
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"id="+Convert.ToString(id)+"; Exception caught: " + ex.Message);
				}
				return false;
			}
			

			public bool MoveToFilterByName(string name)
			{
				try
				{
					string xpath = string.Format("Filter[Name={0}]",XPathLiteral(name));
					_CurrentNode = _FiltersMainNode.SelectSingleNode(xpath);
					_ResetLines = true;
					if(_CurrentNode == null)
					{
						return false;
					}
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"name="+name+"; Exception caught: " + ex.Message);
				}
				return false;
			}

			public string GetProperty(string name)
			{
				if(_CurrentNode==null)
				{
					return "";
				}

				XmlNode node = _CurrentNode.SelectSingleNode(name);
				if(node == null)
				{
					return "";
				}
				return node.InnerText;
			}
			
			public void SetProperty(string name,string val)
			{
				try
				{
					if(_CurrentNode==null)
					{
						return;
					}
					
					XmlNode proper = _CurrentNode.SelectSingleNode(name);
					if(proper == null)
					{
						proper = _XmlDoc.CreateElement(name);
						XmlCDataSection data = _XmlDoc.CreateCDataSection("");
						proper.AppendChild(data);
						_CurrentNode.AppendChild(proper);
					}
					if(proper.ChildNodes.Count == 0)
					{
						proper.AppendChild(_XmlDoc.CreateCDataSection(""));
					}
					proper.ChildNodes[0].InnerText = val;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"name="+name+"val="+val+"; Exception caught: " + ex.Message);
				}
			}

			/// <summary>
			/// Same lazy rebuild as Groups.Filters: it creates the Lines element if missing and
			/// needs a current filter.
			/// </summary>
			public Lines Lines
			{
				get
				{
					if(_Lines == null  || _ResetLines)
					{
						_ResetLines = false;
						XmlNode node = _CurrentNode.SelectSingleNode("Lines");
						if(node == null)
						{
							node = _XmlDoc.CreateElement("Lines");
							_CurrentNode.AppendChild(node);
						}
						_Lines = new Lines(_XmlDoc,node);
					}
					return _Lines;
				}
			}

			/// <summary>
			/// Returns the whole current Filter element as markup, including its id, properties and
			/// Lines.
			/// </summary>
			public string GetFilterXml()
			{
				return _CurrentNode.OuterXml;
			}

			/// <summary>
			/// The id comes from this group's own Filters counter, so filter ids are unique only
			/// within one group.
			/// </summary>
			public int AddFilter(string name)
			{
				try
				{
					XmlNode xnode = _XmlDoc.CreateElement("Filter");
					_FiltersMainNode.AppendChild(xnode);
					_CurrentNode = xnode;

					XmlAttribute attrib = _XmlDoc.CreateAttribute("id");
					xnode.Attributes.Append(attrib);
					attrib.InnerText = GetNextFilterId(_FiltersMainNode);
					
					SetProperty("Name",name);
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			/// <summary>
			/// Unlike the group and line versions, this takes the container as an argument so
			/// MoveFilterToGroup can draw from the destination group's counter.
			/// </summary>
			private string GetNextFilterId(XmlNode filtersMain)
			{
				int id = 1;
				XmlAttribute attrib;
				if(filtersMain.Attributes["nextId"] != null )
				{
					id = Convert.ToInt32(filtersMain.Attributes["nextId"].InnerText);				
					filtersMain.Attributes["nextId"].InnerText = (id+1).ToString();
				}
				else
				{
					attrib = _XmlDoc.CreateAttribute("nextId");
					filtersMain.Attributes.Append(attrib);					
					attrib.InnerText = (id+1).ToString();
				}
				return id.ToString();
			}

			public bool DeleteFilter(int id)
			{
				try
				{
					string xpath = String.Format("Filter[@id=\"{0}\"]",id);
					XmlNode nd = _FiltersMainNode.SelectSingleNode(xpath);
					if(nd!=null)
					{
						nd.ParentNode.RemoveChild(nd);
						return true;
					}
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception: "+ex.Message);
				}
				return false;
			}

			/// <summary>
			/// Detaches the current filter and appends it to the target group's Filters element,
			/// creating that element if needed. The filter is then renumbered from the target's
			/// counter because its old id may already be taken there. Returns the new id, or 0 if
			/// no filter is current, the group is missing, or an error was logged. Afterwards
			/// _CurrentNode sits under the target group while _FiltersMainNode is still the source
			/// container.
			/// </summary>
			public int MoveFilterToGroup(int groupId)
			{
				try
				{
					if(_CurrentNode==null)
					{
						LANDETROLog.LogEntry(LANDETROLogType.Info,"Failed: There is no filter selected.");
						return 0;
					}
					
					string xpath = String.Format("Group[@id=\"{0}\"]",groupId);
					XmlNode nd = _ParentGroups.GetGroupsMainNode();
					XmlNode grp = nd.SelectSingleNode(xpath);
					XmlNode newFiltersNode = null;
					if(grp == null)
					{
						LANDETROLog.LogEntry(LANDETROLogType.Info,"The destination group {0} was not found",groupId);
						return 0;
					}

					newFiltersNode = grp.SelectSingleNode("Filters");
					if(newFiltersNode == null)
					{
						newFiltersNode = _XmlDoc.CreateElement("Filters");
						grp.AppendChild(newFiltersNode);
					}

					_CurrentNode.ParentNode.RemoveChild(_CurrentNode);
					newFiltersNode.AppendChild(_CurrentNode);

					// Makes sure an id attribute exists so that the assignment below has something
					// to write to.
					if(_CurrentNode.Attributes["id"] == null)					
					{
						XmlAttribute att = _XmlDoc.CreateAttribute("id");
						_CurrentNode.Attributes.Append(att);
					}
					string newIdStr = GetNextFilterId(newFiltersNode);
					_CurrentNode.Attributes["id"].InnerText = newIdStr;
					return Convert.ToInt32(newIdStr);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,ex.Message);
				}
				return 0;
			}
		}
		
		/// <summary>
		/// Cursor over the Line children of one filter's Lines element. Lines carry no Name, so
		/// there is no lookup by name.
		/// </summary>
		public class Lines
		{
			protected XmlDocument _XmlDoc;
			protected XmlNodeList _LinesNodes;
			protected XmlNode _LinesMainNode;
			protected int _Index;
			protected XmlNode _CurrentNode;
			
			internal Lines(XmlDocument xmlDoc, XmlNode node)
			{
				_XmlDoc = xmlDoc;
				_LinesMainNode = node;
				_Index=0;
				_CurrentNode = null;
			}

			public int MoveFirstLine()
			{
				try
				{
					_Index=0;
					_LinesNodes = _LinesMainNode.SelectNodes("Line");
					_CurrentNode = _LinesNodes[_Index];
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			public int MoveNextLine()
			{
				try
				{
					if(_LinesNodes==null || ((++_Index)>=_LinesNodes.Count) )
					{
						return 0;
					}
					
					_CurrentNode = _LinesNodes[_Index];
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			public bool MoveToLineById(int id)
			{
				try
				{
					string xpath = string.Format("Line[@id=\"{0}\"]",id);
					_CurrentNode = _LinesMainNode.SelectSingleNode(xpath);
					if(_CurrentNode == null)
					{
						return false;
					}
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"id="+Convert.ToString(id)+"; Exception caught: " + ex.Message);
				}
				return false;
			}
			
			public string GetProperty(string name)
			{
				if(_CurrentNode==null)
				{
					return "";
				}

				XmlNode node = _CurrentNode.SelectSingleNode(name);
				if(node == null)
				{
					return "";
				}
				return node.InnerText;
			}
			
			public void SetProperty(string name,string val)
			{
				try
				{
					if(_CurrentNode==null)
					{
						return;
					}
					
					XmlNode proper = _CurrentNode.SelectSingleNode(name);
					if(proper == null)
					{
						proper = _XmlDoc.CreateElement(name);
						XmlCDataSection data = _XmlDoc.CreateCDataSection("");
						proper.AppendChild(data);
						_CurrentNode.AppendChild(proper);
					}
					if(proper.ChildNodes.Count == 0)
					{
						proper.AppendChild(_XmlDoc.CreateCDataSection(""));
					}
					proper.ChildNodes[0].InnerText = val;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"name="+name+"val="+val+"; Exception caught: " + ex.Message);
				}
			}

			/// <summary>
			/// Appends an empty Line with the next id from this container's counter and makes it
			/// current; its values are filled in afterwards through SetProperty.
			/// </summary>
			public int AddLine()
			{
				try
				{
					XmlNode xnode = _XmlDoc.CreateElement("Line");
					_LinesMainNode.AppendChild(xnode);
					_CurrentNode = xnode;

					XmlAttribute attrib = _XmlDoc.CreateAttribute("id");
					xnode.Attributes.Append(attrib);
					attrib.InnerText = this.GetNextLineId();
					
					return Convert.ToInt32(_CurrentNode.Attributes["id"].InnerText);
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Info,"Exception caught: " + ex.Message);
				}
				return 0;
			}

			private string GetNextLineId()
			{
				int id = 1;
				XmlAttribute attrib;
				if(_LinesMainNode.Attributes["nextId"] != null )
				{
					id = Convert.ToInt32(_LinesMainNode.Attributes["nextId"].InnerText);				
					_LinesMainNode.Attributes["nextId"].InnerText = (id+1).ToString();
				}
				else
				{
					attrib = _XmlDoc.CreateAttribute("nextId");
					_LinesMainNode.Attributes.Append(attrib);					
					attrib.InnerText = (id+1).ToString();
				}
				return id.ToString();
			}
			/// <summary>
			/// RemoveAll drops every child and every attribute of the Lines element, nextId
			/// included, so lines added afterwards are numbered again from 1.
			/// </summary>
			public bool ClearLines()
			{
				try
				{
					_LinesMainNode.RemoveAll();
					return true;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception: "+ex.Message);
				}
				return false;
			}
		}
	}
}
