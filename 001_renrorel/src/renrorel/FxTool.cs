using System;
using System.Xml;

namespace renrorel
{
	/// <summary>
	/// The tools tree node of toolcfg_frameconfig.xml (Configuration/ToolsTree).
	/// </summary>
	public class FxTool
	{
		protected XmlNode curNode;

		internal FxTool(XmlNode node)
		{
			curNode = node;
		}
	}
}
