/*
 * Defines the DNS server check's settings, its properties wrapper and the check that forwards each
 * run to the DNS engine instance. The settings hold the record type, the name to query, the
 * expected record values and how those values are interpreted. Going by the CH text, several
 * values can be listed separated by commas. ValidateProperty exempts RecordValues from validation
 * when the record type is A or AAAA, and otherwise defers to the base class.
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
	[Serializable]
	[TPC("Custom properties")]
	[CD("Check DNS Server entries")]
	[CheckCategory(new CheckCategories[] { CheckCategories.NetworkInternet })]
	[CT("DNS server")]
	[CH("The DNS server check supports querying for multiple return values, which can be specified by separating the values with a comma(,).")]
	public class DNSServer_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue(DNSRecordTypes.A)]
		public DNSRecordTypes DNSRecordType
		{
			get { return GetProperty( () => DNSRecordType ); }
			set { SetProperty ( () => DNSRecordType , value);   }
		}
	
		[NotNullOrWhiteSpace]
		[DataMember]
		[DefaultValue("localhost")]
		public string HostOrDomainToQuery
		{
			get { return GetProperty( () => HostOrDomainToQuery ); }
			set { SetProperty ( () => HostOrDomainToQuery , value);   }
		}

		[SkipDefaultValue]
		[NotNullOrWhiteSpace]
		[DataMember]
		[DefaultValue("74.125.232.210")]
		public string RecordValues
		{
			get { return GetProperty( () => RecordValues ); }
			set { SetProperty ( () => RecordValues , value);   }
		}

		[DataMember]
		[DefaultValue(InterpretationTypes.FindAllIgnoreOther)]
		public InterpretationTypes InterpretationType
		{
			get { return GetProperty( () => InterpretationType ); }
			set { SetProperty ( () => InterpretationType , value);   }
		}


		// Returning null with @continue set to false ends validation for that property without an
		// error. Example: DNSRecordType is A and RecordValues is blank, so the first branch
		// returns null before the base class sees it. For any other record type, or any other
		// property, the base validation runs.
		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			if(propertyName.CompareNoCase( ()=>RecordValues )==0)
			{
				if(DNSRecordType == DNSRecordTypes.A || DNSRecordType == DNSRecordTypes.AAAA)
				{
					@continue = false;
					return null;
				}
			}
			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(DNSServer_Check))]
	[NoComputersProperties]
	public class DNSServer_AllProperties : CheckAllProperties<DNSServer_CustomProperties>
	{ 
 	}

	[Serializable]
	public class DNSServer_Check : Check<DNSServer_AllProperties>
	{
		public DNSServer_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			landetro.NSM.Engine.DNS.Instance.DNSServer(args, result);
		}
	}
}
