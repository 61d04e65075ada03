using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// Settings of WMI.ExchangeServer: the services (comma separated names) that must run.
	/// </summary>
	[Serializable]
	[CT("Exchange server")]
	[DataContract]
	public class ExchangeServer_CustomProperties : CustomCheckPropeties
	{
		public String DefaultServiceList
		{
			get { return "MSExchangeADTopology, MSExchangeIS, MSExchangeMailboxAssistants, MSExchangeRPC, MSExchangeSA, MSExchangeServiceHost, MSExchangeTransport"; }
		}

		[DataMember]
		public Boolean UseCustomServiceList
		{
			get { return GetProperty<Boolean>(() => UseCustomServiceList); }
			set { SetProperty<Boolean>(() => UseCustomServiceList, value); }
		}

		[DataMember]
		public String CustomServiceList
		{
			get { return GetProperty<String>(() => CustomServiceList); }
			set { SetProperty<String>(() => CustomServiceList, value); }
		}
	}
}
