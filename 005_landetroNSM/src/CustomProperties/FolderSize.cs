/*
 * Defines the folder size check. FolderSize_CustomProperties holds the folder path, a size
 * threshold and a unit. FolderSize_AllProperties ties them to FolderSize_Check through CheckType.
 * The check's CustomRun forwards to MISC.Instance.FolderSize rather than to the WMI singleton.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
using landetro.NSM.Engine;

namespace landetro.NSM.CustomProperties
{
	[Serializable]
	[CT("Folder size")]
	[TPC("Custom properties")]
	[CD("Check disk space used by a folder on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class FolderSize_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("C:\\Program Files")]
		[NotNullOrWhiteSpace]
		public String FolderName
		{
			get { return GetProperty<String>(() => FolderName); }
			set { SetProperty<String>(() => FolderName, value); }
		}

		/// <summary>
		/// Must be at least 1 and defaults to 1024; it is paired with the UMType property below.
		/// </summary>
		[DataMember]
		[DefaultValue(1024)]
		[MinimIntValue(1)]
		public Int64 SizeValue
		{
			get { return GetProperty<Int64>(() => SizeValue); }
			set { SetProperty<Int64>(() => SizeValue, value); }
		}

		/// <summary>
		/// Carries no DefaultValue attribute here, unlike the UMType on the disk space properties,
		/// which defaults to MB.
		/// </summary>
		[DataMember]
		public UMTypes UMType
		{
			get { return GetProperty<UMTypes>(() => UMType); }
			set { SetProperty<UMTypes>(() => UMType, value); }
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(FolderSize_Check))]
	public class FolderSize_AllProperties : CheckAllProperties<FolderSize_CustomProperties>
	{ }

	[Serializable]
	public class FolderSize_Check : Check<FolderSize_AllProperties>
	{
		public FolderSize_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			MISC.Instance.FolderSize(args, result);
		}
	}
}
