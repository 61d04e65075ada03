/*
 * Binds the terminal services port custom properties to TerminalServicesPortCheck_Check through
 * CheckType, and adds no members.
 */
using System;
using landetro.NSM.Attributes;
using System.Runtime.Serialization;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[DataContract()]
	[Serializable()]
	[CheckType(typeof(TerminalServicesPortCheck_Check))]
	public class TerminalServicesPortCheck_AllProperties : CheckAllProperties<TerminalServicesPortCheck_CustomProperties>
	{
	}
}
