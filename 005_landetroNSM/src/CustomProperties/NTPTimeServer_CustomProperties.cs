/*
 * Declares the NTP time server check: a port and a millisecond timeout as serialized settings, a
 * properties wrapper linked to the check by CheckType, and a check whose run is delegated to the
 * MISC engine's GetNetworkTime.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[DataContract]
    [TPC("Custom properties")]
	[CD("Check the availability of NTP time servers")]
	[CheckCategory(new CheckCategories[] { CheckCategories.NetworkInternet })]
	[CT("NTP time server")]
	[Serializable]
    [CH("")]
	public class NTPTimeServer_CustomProperties : CustomCheckPropeties
	{
		// MinimIntValue sets only a floor; no upper port limit is declared here.
		[DefaultValue(123)]
		[MinimIntValue(0)]
		[DataMember]
		public int Port
		{
			get { return GetProperty( () => Port ); }
			set { SetProperty ( () => Port , value); }
		}

		// Timeouts under 10 ms fall below the MinimIntValue floor.
		[MinimIntValue(10)]
		[DataMember]
		[DefaultValue(3000)]
		public int TimeoutMs
		{
			get { return GetProperty( () => TimeoutMs ); }
			set { SetProperty ( () => TimeoutMs , value);}
		}
	}


	[DataContract]
	[Serializable]
	[CheckType(typeof(NTPTimeServer_Check))]
	public class NTPTimeServer_AllProperties : CheckAllProperties<NTPTimeServer_CustomProperties>
	{ 
 	}

	[Serializable]
	public class NTPTimeServer_Check : Check<NTPTimeServer_AllProperties>
	{
		public NTPTimeServer_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			landetro.NSM.Engine.MISC.Instance.GetNetworkTime(args, result);
		}
	}
}
