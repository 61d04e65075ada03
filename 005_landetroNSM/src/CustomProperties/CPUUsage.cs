/*
 * Defines the CPU usage check as three linked types. A property set holds the usage threshold and
 * the processor index. A wrapper ties those properties to the check. The check's CustomRun hands
 * its arguments and result object to WMI.Instance.CPUUsage.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Engine;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[Serializable]
	[CT("CPU usage")]
	[TPC("Custom properties")]
	[CD("Check global CPU usage on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class CPUUsage_CustomProperties : CustomCheckPropeties
	{
		/// <summary>
		/// Limited by its attributes to 1–100 and defaulting to 50, it has no backing field; the
		/// value goes through the base GetProperty/SetProperty, keyed by an expression that refers
		/// to the property itself.
		/// </summary>
		[DataMember]
		[MinimIntValue(1)]
		[MaximIntValue(100)]
		[DefaultValue(50)]
		public int MaxUsage
		{
			get { return GetProperty<int>(() => MaxUsage); }
			set { SetProperty<int>(() => MaxUsage, value); }
		}

		/// <summary>
		/// Has a minimum of 0 and a default of 0, but no upper bound is set on it here.
		/// </summary>
		[DataMember]
		[DefaultValue(0)]
		[MinimIntValue(0)]
		public int ProcessorNumber
		{
			get { return GetProperty<int>(() => ProcessorNumber); }
			set { SetProperty<int>(() => ProcessorNumber, value); }
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(CPUUsage_Check))]
	public class CPUUsage_AllProperties : CheckAllProperties<CPUUsage_CustomProperties>
	{ }

	[Serializable]
	public class CPUUsage_Check : Check<CPUUsage_AllProperties>
	{
		public CPUUsage_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		/// <summary>
		/// Adds no logic of its own: the run arguments and the result to fill are passed unchanged
		/// to the WMI singleton.
		/// </summary>
		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.CPUUsage(args, result);
		}
	}
}
