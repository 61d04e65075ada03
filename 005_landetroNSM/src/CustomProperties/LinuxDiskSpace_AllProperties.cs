/*
 * Links the Linux disk space custom properties to LinuxDiskSpace_Check through CheckType, and
 * declares no members of its own.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.CustomProperties
{
	[Serializable()]
	[DataContract()]
	[CheckType(typeof(LinuxDiskSpace_Check))]
	public class LinuxDiskSpace_AllProperties : landetro.NSM.Properties.CheckAllProperties<LinuxDiskSpace_CustomProperties>
	{
	}
}
