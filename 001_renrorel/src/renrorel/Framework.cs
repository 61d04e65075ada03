/*
 * Loads the frame configuration XML from Config.DataFolder in the constructor, then lazily wraps
 * two of its sections, ToolsTree as an FxTool and MainMenuConfig as an FxMenu. Each wrapper is
 * created on first access and reused afterwards. A load failure is logged, not thrown, and a
 * property whose creation throws logs the error and returns null.
 */
using System;
using System.Xml;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace renrorel
{
	public class Framework
	{
		protected XmlDocument doc;
		protected FxTool mainTool;
		protected FxMenu mainMenu;
		/// <summary>
		/// Prefixed with Config.DataFolder in the constructor, which is why it starts with a
		/// backslash.
		/// </summary>
		protected string frameFile = "\\toolcfg_frameconfig.xml";

		public Framework()
		{
			try
			{
                frameFile = Config.DataFolder + frameFile;
				doc = new XmlDocument();
				doc.Load(frameFile);				
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);		
			}
			LANDETROLog.LogEntry(LANDETROLogType.Debug,"Exiting...");
		}

		public FxTool MainTool
		{
			get
			{
				try
				{
					if(mainTool == null)
					{
						XmlNode nd = doc.SelectSingleNode("Configuration/ToolsTree");
						mainTool = new FxTool(nd);
					}
					return mainTool;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
				}
				return null;
			}
		} //Main Tool
		
		public FxMenu MainMenu
		{
			get
			{
				try
				{
					if(mainMenu==null)
					{
						XmlNode nd  = doc.SelectSingleNode("Configuration/MainMenuConfig");
						mainMenu = new FxMenu(nd);
					}
					return mainMenu;
				}
				catch(Exception ex)
				{
					LANDETROLog.LogEntry(LANDETROLogType.Error,"Exception caught: " + ex.Message);
				}
				return null;
			}
		} //Main Menu
	} //Framework class
}
