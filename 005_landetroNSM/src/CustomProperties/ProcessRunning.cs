/*
 * Defines the process running check. ProcessRunning_CustomProperties holds the process name, which
 * defaults to "explorer.exe" and must not be blank. The wrapper ties it to ProcessRunning_Check
 * via CheckType, and the check's CustomRun passes its arguments and result to
 * WMI.Instance.ProcessRunning.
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
	[CT("Process running")]
	[TPC("Custom properties")]
	[CD("Check that a process is running on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class ProcessRunning_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("explorer.exe")]
		[NotNullOrWhiteSpace]
		public String ProcessName
		{
			get { return GetProperty<String>(() => ProcessName); }
			set { SetProperty<String>(() => ProcessName, value); }
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(ProcessRunning_Check))]
	public class ProcessRunning_AllProperties : CheckAllProperties<ProcessRunning_CustomProperties>
	{ }

	[Serializable]
	public class ProcessRunning_Check : Check<ProcessRunning_AllProperties>
	{
		public ProcessRunning_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		/// <summary>
		/// Does no work itself: the run arguments and the result object are passed unchanged to the
		/// WMI singleton.
		/// </summary>
		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.ProcessRunning(args, result);
		}
	}
}
