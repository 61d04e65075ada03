/*
 * Ties the Linux daemon custom properties to LinuxDaemonCheck_Check through CheckType, and takes
 * all of its members from the generic base.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[DataContract()]
	[Serializable()]
	[CheckType(typeof(LinuxDaemonCheck_Check))]
	public class LinuxDaemonCheck_AllProperties : CheckAllProperties<LinuxDaemonCheck_CustomProperties>
	{
	}
}
