/*
 * Defines the physical disk condition check, which has no custom properties of its own. The empty
 * property class still carries the descriptive and category attributes. The wrapper links it to
 * PhysicalDiskCondition_Check through CheckType, and the check's CustomRun calls
 * WMI.Instance.PhisicalDiskCondition with its arguments and result.
 */
using System;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Engine;
using landetro.NSM.Checks;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// Declares no members, so this check has no settings beyond those of CustomCheckPropeties.
	/// </summary>
	[Serializable]
	[CT("Physical disk condition")]
	[TPC("Custom properties")]
	[CD("Check the physical health of the disk drives on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class PhysicalDiskCondition_CustomProperties : CustomCheckPropeties
	{
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(PhysicalDiskCondition_Check))]
	public class PhysicalDiskCondition_AllProperties : CheckAllProperties<PhysicalDiskCondition_CustomProperties>
	{ }

	[Serializable]
	public class PhysicalDiskCondition_Check : Check<PhysicalDiskCondition_AllProperties>
	{
		public PhysicalDiskCondition_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.PhisicalDiskCondition(args, result);
		}
	}
}
