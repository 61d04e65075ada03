/*
 * Wraps one menu element of the frame configuration and walks its direct menu children, handing
 * out a new FxMenu for each one. GetProperty reads attributes of the wrapped element. Child
 * navigation shares state: each read of ChildMenusCount reselects the children into nodes, and
 * GetFirstChildMenu and GetNextChildMenu move index through that list, so the first call has to
 * come before the next ones.
 */
using System;
using System.Xml;

namespace renrorel
{
	public class FxMenu
	{
		protected XmlNode curNode;
		protected XmlNodeList nodes;
		protected int index;
		
		/// <summary>
		/// Only stores the node; a null node is accepted here and leads to logged errors and empty
		/// results when it is used.
		/// </summary>
		internal FxMenu(XmlNode node)
		{
			try
			{
				curNode = node;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);		
			}
			LANDETROLog.LogEntry(LANDETROLogType.Debug,"Exiting...");
		}


		public string GetProperty(string name)
		{
			try
			{
				// A missing attribute gives "", and so does a null node, after the exception is
				// logged.
				XmlNode nd = curNode.Attributes[name];
				if(nd == null)
					return "";
				return nd.InnerText;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Name=" + name + "; Exception caught: " + ex.Message);
			}
			return "";
		}

		public long ChildMenusCount
		{
			get
			{
				try
				{
					nodes = curNode.SelectNodes("menu");
					return nodes.Count;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
				}
				return 0;
			}
		} //ChildMenusCount

		public FxMenu GetFirstChildMenu()
		{
			try
			{
				if(ChildMenusCount<1)
					return null;
				index = 0;
				return new FxMenu(nodes[0]);
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
			}
			return null;
		}  //GetFirstChildMenu

		public FxMenu GetNextChildMenu()
		{
			try
			{
				// Reading ChildMenusCount refreshes nodes before indexing. Because index is
				// incremented first, with 3 children the next calls return children 1 and 2 and
				// then null.
				if( (++index) >= ChildMenusCount)
					return null;
				return new FxMenu(nodes[index]);
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
			}			
			return null;
		}//GetNextChildMenu
	}
}
