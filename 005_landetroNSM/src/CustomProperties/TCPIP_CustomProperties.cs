/*
 * Declares the TCP/IP port check: a port, optional encryption, an optional command to send after
 * connecting with an optional expected response, and a millisecond timeout. ValidateProperty makes
 * the command and response fields conditional on the two boolean switches. The wrapper links to
 * TCPIP_Check through CheckType, and that check delegates each run to the MISC engine's TCPIP
 * method.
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
	[CD("Check local or remote servers by challenging a specific port")]
	[CheckCategory(new CheckCategories[] { CheckCategories.NetworkInternet })]
	[CT("TCP/IP")]
	[Serializable]
    [CH("In the 'Port' field, enter a valid TCP port number.\n The default 'Timeout' value is suitable for most connections")]
	public class TCPIP_CustomProperties : CustomCheckPropeties
	{
		// Only a floor of 0 is declared for the port; nothing here caps it at the TCP port range.
		[DefaultValue(80)]
		[MinimIntValue(0)]
		[DataMember]
		public int Port
		{
			get { return GetProperty( () => Port ); }
			set { SetProperty ( () => Port , value);   }
		}

		[DataMember]
		[DefaultValue(false)]
		public bool EncryptedConnection
		{
			get { return GetProperty(() => EncryptedConnection); }
			set { SetProperty(() => EncryptedConnection , value); }
		}

		[DataMember]
		[DefaultValue(false)]
		public bool SendCommandWhenConnected
		{
			get { return GetProperty( () => SendCommandWhenConnected ); }
			set { SetProperty ( () => SendCommandWhenConnected , value);   }
		}


		[DataMember]
		[NotNullOrWhiteSpace]
		public string CommadText
		{
			get { return GetProperty( () => CommadText ); }
			set { SetProperty ( () => CommadText , value);   }
		}
	
		[DataMember]
		[NotNullOrWhiteSpace]
		public bool CheckResponseText
		{
			get { return GetProperty( () => CheckResponseText ); }
			set { SetProperty ( () => CheckResponseText , value);   }
		}
	
		[DataMember]
		[NotNullOrWhiteSpace]
		public string ResponseText
		{
			get { return GetProperty( () => ResponseText ); }
			set { SetProperty ( () => ResponseText , value);   }
		}
	
		// Timeouts have a 10 ms floor; no upper bound is declared.
		[DataMember]
		[DefaultValue(7000)]
		[MinimIntValue(10)]
		public Int32 TimeoutMs
		{
			get { return GetProperty( () => TimeoutMs ); }
			set { SetProperty ( () => TimeoutMs , value);   }
		}

		// Two gates apply in order. CommadText and ResponseText are exempt whenever
		// SendCommandWhenConnected is false, and ResponseText is further exempt when
		// CheckResponseText is false. Example: with SendCommandWhenConnected true and
		// CheckResponseText false, CommadText goes on to the base validation, while ResponseText
		// passes the first gate and returns null at the second.
		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			if(propertyName.OR( ()=>CommadText, ()=>ResponseText ))
			{
				if(!SendCommandWhenConnected)
				{
					@continue = false;
					return null;
				}
			}

			if(propertyName.OR( ()=>ResponseText ))
			{
				if(!CheckResponseText)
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
	[CheckType(typeof(TCPIP_Check))]
	public class TCPIP_AllProperties : CheckAllProperties<TCPIP_CustomProperties>
	{ 
 	}

	[Serializable]
	public class TCPIP_Check : Check<TCPIP_AllProperties>
	{
		public TCPIP_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			landetro.NSM.Engine.MISC.Instance.TCPIP(args, result);
		}
	}
}
