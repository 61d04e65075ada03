/*
 * Declares the performance counter check's settings, including optional credentials for the
 * configuration computer, plus its wrapper and check. The password is kept in two linked forms.
 * The plain value is marked NoDataMember, while the encrypted value is a data member, so only the
 * encrypted form belongs to the data contract. The two setters keep each other in step through
 * EncryptionModule.Encrypter. The counter category, name, instance, operator and threshold are
 * ordinary stored properties, and runs are delegated to the MISC engine's PerformanceCounter
 * method.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
using System.Linq.Expressions;

namespace landetro.NSM.CustomProperties
{
    [TPC("Custom properties")]
	[CD("OS object performance counter")]
	[CheckCategory(new CheckCategories[] { CheckCategories.WindowsOS, CheckCategories.Generic })]
	[CH("")]
	[CT("Performance counter")]		
	[DataContract]
	[Serializable]
	public class PerformanceCounter_CustomProperties : CustomCheckPropeties
	{
		#region credentials
		[DataMember]
		[DefaultValue(".")]
		[SkipDump]
		public string ConfigurationComputer
		{
			get { return GetProperty( () => ConfigurationComputer ); }
			set { SetProperty ( () => ConfigurationComputer , value);   }
		}

		[DataMember]
		public string ConfigurationUser
		{
			get { return GetProperty( () => ConfigurationUser ); }
			set { SetProperty ( () => ConfigurationUser , value);   }
		}
    
		string _configurationPassword = null;
		[NoDataMember]
		[SkipDump]
		public string ConfigurationPassword
		{
			get { return _configurationPassword; }
			set
			{
				// Equal values return early, so reassigning the same password neither re-encrypts
				// it nor raises a change notification.
				if (_configurationPassword == value)
					return;
				_configurationPassword = value;
				// The encrypted form is derived from the new plain text and stored in the backing
				// field, not through the ConfigurationEncryptedPassword setter, which would
				// decrypt it again.
				var encpassword = EncryptionModule.Encrypter.Encrypt(value);

				if( encpassword != _configurationEncryptedPassword)
				{
					_configurationEncryptedPassword = encpassword;
				}
				RaisePropertyChanged(()=> ConfigurationPassword);
			}
		}

		string _configurationEncryptedPassword = string.Empty;
		[DataMember]
		public string ConfigurationEncryptedPassword
		{
			get { return _configurationEncryptedPassword; }
			set
			{
				// Assigning the encrypted value, as DataContractSerializer does for this data
				// member, decrypts it and writes the plain backing field directly. This avoids a
				// round trip through the encrypting setter, and a notification for
				// ConfigurationPassword is raised only when the decrypted text differs.
				_configurationEncryptedPassword = value;
				var password = EncryptionModule.Encrypter.Decrypt(value);

				if (password != ConfigurationPassword)
				{
					_configurationPassword = password;
					RaisePropertyChanged(()=> ConfigurationPassword);
				}
			}
		}
		#endregion
		
		[DataMember]
		[NotNullOrWhiteSpace]
        [EnsureNotNull]
		[DefaultValue("")]
		public string PerformanceCategory
		{
			get { return GetProperty( () => PerformanceCategory ); }
			set { SetProperty ( () => PerformanceCategory , value);   }
		}
    
		[NotNullOrWhiteSpace]
		[DataMember]
		[DefaultValue("")]
		[EnsureNotNull]
		public string PerformanceCounter
		{
			get { return GetProperty( () => PerformanceCounter); }
			set { SetProperty ( () => PerformanceCounter , value);   }
		}
    
		// This instance shares the empty default and EnsureNotNull with the two properties above
		// but lacks their NotNullOrWhiteSpace marker.
		[DataMember]
		[DefaultValue("")]
		[EnsureNotNull]
		public string PerformanceCounterInstance
		{
			get { return GetProperty( () => PerformanceCounterInstance); }
			set { SetProperty ( () => PerformanceCounterInstance , value);   }
		}

		[DataMember]
		public string PerformanceCounterDescription
		{
			get { return GetProperty( () => PerformanceCounterDescription); }
			set { SetProperty ( () => PerformanceCounterDescription , value);   }
		}

		[DataMember]
		[DefaultValue(Equality_Operators.LessThan)]
		public Equality_Operators Operator
		{
			get { return GetProperty( () => Operator ); }
			set { SetProperty ( () => Operator , value);   }
		}
	
		// Value is a float whose floor of 0 is declared with MinimDoubleValue.
		[DataMember]
		[DefaultValue(0)]
		[MinimDoubleValue(0)]
		public float Value
		{
			get { return GetProperty( () => Value ); }
			set { SetProperty ( () => Value , value);   }
		}
	
    
	}



	[Serializable]
	[CheckType(typeof(PerformanceCounter_Check))]
	public class PerformanceCounter_AllProperties : CheckAllProperties<PerformanceCounter_CustomProperties>
	{ 
 	}

	[Serializable]
	public class PerformanceCounter_Check : Check<PerformanceCounter_AllProperties>
	{
		public PerformanceCounter_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			landetro.NSM.Engine.MISC.Instance.PerformanceCounter(args, result);
		}
	}
}
