/*
 * Defines the Windows services check. Services_CustomProperties names a service, picks a
 * ServiceNameRules rule for that name (default DisplayName), and gives the expected ServiceStatus
 * (default Running). Services_AllProperties links these to Services_Check via CheckType, and the
 * check's CustomRun forwards to WMI.Instance.Services.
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
	[CT("Services")]
	[TPC("Custom properties")]
	[CD("Check if services are running on the target computer(s)")]
	[CH("To access services properties: Start > Settings > Control Panel > Administrative Tools > Services")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class Services_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue(ServiceNameRules.DisplayName)]
		public ServiceNameRules NameRule
		{
			get { return GetProperty<ServiceNameRules>(() => NameRule); }
			set { SetProperty<ServiceNameRules>(() => NameRule, value); }
		}

		/// <summary>
		/// The default text is paired with NameRule's default of DisplayName. Like FileName and
		/// StringInFile in the file existence check, it carries SkipDefaultValue.
		/// </summary>
		[DataMember]
		[DefaultValue("Automatic Updates")]
		[NotNullOrWhiteSpace]
		[SkipDefaultValue]
		public string ServiceName
		{
			get { return GetProperty<string>(() => ServiceName); }
			set { SetProperty<string>(() => ServiceName, value); }
		}

		/// <summary>
		/// The property shares its name with its enum type. C# resolves ServiceStatus.Running in
		/// the attribute to the enum member, so the default is Running.
		/// </summary>
		[DataMember]
		[DefaultValue(ServiceStatus.Running)]
		public ServiceStatus ServiceStatus
		{
			get { return GetProperty<ServiceStatus>(() => ServiceStatus); }
			set { SetProperty<ServiceStatus>(() => ServiceStatus, value); }
		}

	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(Services_Check))]
	public class Services_AllProperties : CheckAllProperties<Services_CustomProperties>
	{ }

	[Serializable]
	public class Services_Check : Check<Services_AllProperties>
	{
		public Services_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.Services(args, result);
		}
	}
}
