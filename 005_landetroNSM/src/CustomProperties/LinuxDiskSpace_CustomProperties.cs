/*
 * Holds the settings of the Linux disk space check: which disk to check, the kind of comparison, a
 * threshold value and its unit. Each property is stored and fetched through GetProperty and
 * SetProperty, keyed by a lambda that names the property. Unlike the mail and news settings, this
 * class has no ValidateProperty override, so every property goes to the base class's validation
 * whatever the other values are.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using System.ComponentModel;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[TPC("Custom properties")]
	[CD("Check for free disk space on local and remote computer(s)")]
	[CT("Disk space")]
	[CH("")]
	[CheckCategory(CheckCategories.LinuxUnixOS, CheckCategories.OperatingSystem)]
	[Serializable()]
	[DataContract()]

	[Linux()]
	public class LinuxDiskSpace_CustomProperties : CustomCheckPropeties
	{
		#region Name
		[DataMember()]
		[DefaultValue("sda1")]
		[NotNullOrWhiteSpace()]
		public string Disk
		{
			get { return GetProperty<string>(() => this.Disk); }
			set { SetProperty(() => this.Disk, value); }
		}
		#endregion

		#region CheckType
		[DataMember()]
		[DefaultValue(DiskSpace_CheckTypes.HasAtLeast)]
		public DiskSpace_CheckTypes CheckType
		{
			get { return GetProperty<DiskSpace_CheckTypes>(() => this.CheckType); }
			set { SetProperty(() => this.CheckType, value); }
		}
		#endregion

		#region Value
		[DataMember()]
		[DefaultValue(1024)]
		[MinimIntValue(1)]
		[NotNullOrWhiteSpace()]
		public long Value
		{
			get { return GetProperty<long>(() => this.Value); }
			set { SetProperty(() => this.Value, value); }
		}
		#endregion

		#region UMType
		[DataMember()]
		[DefaultValue(UMTypes.MB)]
		public UMTypes UMType
		{
			get { return GetProperty<UMTypes>(() => this.UMType); }
			set { SetProperty(() => this.UMType, value); }
		}
		#endregion
	}
}
