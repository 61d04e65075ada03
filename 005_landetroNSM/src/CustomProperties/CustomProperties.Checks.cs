/*
 * Declares the settings and runners for six kinds of monitoring check: PowerShell, SNMP, VBScript,
 * HTTP/HTTPS, FTP and file size. Each kind is a triple: a custom-properties class whose values sit
 * behind GetProperty and SetProperty, an all-properties class that wraps it through
 * CheckAllProperties<T> and names its runner with CheckTypeAttribute, and a Check<T> subclass
 * built from a properties id and a computer id. When a check runs, its CustomRun hands the run
 * arguments and a result object to MISC.Instance or WMI.Instance, where the probing happens. The
 * HTTP and FTP settings also keep a plain and an encrypted password in step and add conditional
 * emptiness rules to validation.
 */
using System;
using System.Linq;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using System.Runtime.Serialization;
using landetro.NSM.Engine;
using landetro.NSM.Properties;
using landetro.NSM.Interfaces;
using EncryptionModule;

namespace landetro.NSM.CustomProperties
{
    #region Powershell Command

    /// <summary>
    /// Adds nothing of its own: the generic base supplies settings of type
    /// PowerShell_CustomProperties, CheckTypeAttribute names PowerShell_CheckType as the runner,
    /// and the PowerShell and NoComputersProperties attributes are empty markers that carry no
    /// data.
    /// </summary>
    [Serializable]
	[NoComputersProperties]
	[CheckType(typeof(PowerShell_Check))]
	[PowerShell]
	[DataContract()]
	public class PowerShell_AllProperties :  landetro.NSM.Properties.CheckAllProperties<PowerShell_CustomProperties>
	{
	}

    [Serializable()]
	public class PowerShell_Check: Check<PowerShell_AllProperties>
	{
        public PowerShell_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
		{ }

        /// <summary>
        /// Does no work itself: args and result go unchanged to MISC.Instance.PowerShellMethod, and
        /// since nothing is returned the outcome comes back only through the objects passed in or
        /// an exception.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            MISC.Instance.PowerShellMethod(args, result);
        }
	}


    #endregion

    #region SNMP
	/// <summary>
	/// Settings for one SNMP GET: CommunityString, ObjectID, Port and TimeoutMs describe the
	/// request, while Operator, Value and DataType are the comparison settings. The
	/// System.ComponentModel DefaultValue attributes are metadata and assign nothing by themselves;
	/// the stored values always go through GetProperty and SetProperty.
	/// </summary>
	[Serializable()]
	[DataContract()]
    [CT("Generic SNMP")]
    [TPC("Custom properties")]
    [CD("The SNMP GET message allows an information request about a specific variable on remote computer or device")]
    [CheckCategory(CheckCategories.SNMP)]
	public class SNMP_CustomProperties : CustomCheckPropeties
	{
		[DataMember()]
        [System.ComponentModel.DefaultValue("public")]
		[NotNullOrWhiteSpace()]
		public string CommunityString
		{
			set { SetProperty(()=>CommunityString,value); }
			get { return GetProperty(()=>CommunityString); }
		}

		[DataMember()]
		[NotNullOrWhiteSpace()]
		[SkipDefaultValue()]
		[System.ComponentModel.DefaultValue("1.3.6.1.2.1.1")]
		public string ObjectID
		{
			set { SetProperty(() => ObjectID, value); }
			get { return GetProperty(() => ObjectID); }
		}

		[DataMember()]
        [System.ComponentModel.DefaultValue(SNMP_Operators.Contains)]
		public SNMP_Operators Operator
		{
			set { SetProperty(() => Operator, value); }
			get { return GetProperty(() => Operator); }
		}

		[DataMember()]
		[SkipDefaultValue()]
		[NotNullOrWhiteSpace()]
		[System.ComponentModel.DefaultValue("Intel")]
		public string Value
		{
			set { SetProperty(() => Value, value); }
			get { return GetProperty(() => Value); }
		}

		/// <summary>
		/// 161 is the standard SNMP agent port.
		/// </summary>
		[DataMember()]
        [System.ComponentModel.DefaultValue(161)]
		[MinimIntValue(0)]
		public int Port
		{
			set { SetProperty(() => Port, value); }
			get { return GetProperty(() => Port); }
		}

		[DataMember()]
        [System.ComponentModel.DefaultValue(7000)]
		[MinimIntValue(10)]
		public int TimeoutMs
		{
			set { SetProperty(() => TimeoutMs, value); }
			get { return GetProperty(() => TimeoutMs); }
		}

		[DataMember()]
		[System.ComponentModel.DefaultValue(SNMP_DataTypes.String)]
		public SNMP_DataTypes DataType
		{
			set { SetProperty(() => DataType, value); }
			get { return GetProperty(() => DataType); }
		}
	
	}

	[Serializable()]
	[DataContract()]
	[CheckType(typeof(SNMP_Check))]
	public class SNMP_AllProperties : landetro.NSM.Properties.CheckAllProperties<SNMP_CustomProperties>
	{
	}

	/// <summary>
	/// Runner for the SNMP settings, tied to them through the CheckTypeAttribute on
	/// SNMP_AllProperties.
	/// </summary>
	[Serializable()]
	public class SNMP_Check : Check<SNMP_AllProperties>
	{
        public SNMP_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{ 	}

        /// <summary>
        /// Forwards to MISC.Instance.SNMP, which receives the same result object the caller will
        /// read.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            MISC.Instance.SNMP(args, result);
        }
	}
    #endregion

    #region VBScript
    /// <summary>
    /// Names a VBScript file, a function inside it, an argument string and a success rule compared
    /// against ResultText. Parameters is the one text setting with neither a default nor a
    /// NotNullOrWhiteSpace marker.
    /// </summary>
    [DataContract()]
    [Serializable()]
    [CT("VBScript")]
    [TPC("Custom properties")]
    [CD("Use your own function in VBScript as monitoring check")]
    [CH("")]
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.Generic)]
    [WMI]
    public class VBScript_CustomProperties : CustomCheckPropeties
    {
        [DataMember]
        [SkipDefaultValue()]
        [NotNullOrWhiteSpace()]
        [System.ComponentModel.DefaultValue("C:\\script.vbs")]
        public string ScriptFile
        {
            get { return GetProperty(() => ScriptFile); }
            set { SetProperty(() => ScriptFile, value); }
        }

        [DataMember]
        [SkipDefaultValue()]
        [NotNullOrWhiteSpace()]
        [System.ComponentModel.DefaultValue("HelloComputer")]
        public string VbFunctionToExecute
        {
            get { return GetProperty(() => VbFunctionToExecute); }
            set { SetProperty(() => VbFunctionToExecute, value); }
        }

        [DataMember]
        public string Parameters
        {
            get { return GetProperty(() => Parameters); }
            set { SetProperty(() => Parameters, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(VbScriptSuccessTypes.ContainsString)]
        public VbScriptSuccessTypes SuccessType
        {
            get { return GetProperty(() => SuccessType); }
            set { SetProperty(() => SuccessType, value); }
        }

        [DataMember]
        [SkipDefaultValue()]
        [NotNullOrWhiteSpace()]
        [System.ComponentModel.DefaultValue("Hello From:")]
        public string ResultText
        {
            get { return GetProperty(() => ResultText); }
            set { SetProperty(() => ResultText, value); }
        }
    }

    [Serializable()]
    [DataContract()]
    [CheckType(typeof(VBScript_Check))]
    public class VBScript_AllProperties : landetro.NSM.Properties.CheckAllProperties<VBScript_CustomProperties>
    {
    }

    [Serializable()]
    public class VBScript_Check : Check<VBScript_AllProperties>
    {
        public VBScript_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        { }

        /// <summary>
        /// Unlike the SNMP, HTTP and FTP checks, this one goes through WMI.Instance, matching the
        /// WMI marker on VBScript_CustomProperties.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            WMI.Instance.VBScript(args, result);
        }
    }
    #endregion

    #region HTTP/HTTPS
    /// <summary>
    /// Settings for an HTTP or HTTPS availability check: Host is the target, CheckType,
    /// CheckStringOperator and StringToCheck set what is looked for on the page, and
    /// UseAuthentication decides whether UserName and Password are required. SkipDump keeps the
    /// credentials out of dumps, and only the encrypted password is a data member.
    /// </summary>
    [Serializable()]
    [DataContract()]
    [CT("HTTP/HTTPs")]
    [TPC("Custom properties")]
    [CD("LANDETRO Events Manager can check for the availability of HTTP and HTTPs sites, through specified ports")]
    [CH("Use a URL like 'domainmname.com:100' to connect to a port other that default port (port 80)")]
    [CheckCategory(CheckCategories.NetworkInternet)]
    public class CheckHTTP_CustomProperties : CustomCheckPropeties
    {
        [DataMember]
        [System.ComponentModel.DefaultValue(false)]
        public bool UseServerVerification
        {
            get { return GetProperty(() => UseServerVerification); }
            set { SetProperty(() => UseServerVerification, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(CheckHTTP_CheckTypes.CheckPage)]
        public CheckHTTP_CheckTypes CheckType
        {
            get { return GetProperty(() => CheckType); }
            set { SetProperty(() => CheckType, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(CheckHTTP_CheckStringOnPage_Operators.Contains)]
        public CheckHTTP_CheckStringOnPage_Operators CheckStringOperator
        {
            get { return GetProperty(() => CheckStringOperator); }
            set { SetProperty(() => CheckStringOperator, value); }
        }

        /// <summary>
        /// Carries no NotNullOrWhiteSpace marker because it is required only when CheckType is
        /// CheckPage; that rule lives in ValidateProperty.
        /// </summary>
        [DataMember]
        [SkipDefaultValue()]
        [System.ComponentModel.DefaultValue("Web and mail security")]
        public string StringToCheck
        {
            get
            {
                return GetProperty(() => StringToCheck);
            }
            set
            {
                SetProperty(() => StringToCheck, value);
            }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(false)]
        public bool UseAuthentication
        {
            get { return GetProperty(() => UseAuthentication); }
            set { SetProperty(() => UseAuthentication, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(false)]
        public bool UseProxyServer
        {
            get { return GetProperty(() => UseProxyServer); }
            set { SetProperty(() => UseProxyServer, value); }
        }

        [DataMember]
        [NotNullOrWhiteSpace()]
        public string Host
        {
            get { return GetProperty(() => Host); }
            set { SetProperty(() => Host, value); }
        }

        [DataMember]
        [SkipDump]
        public string UserName
        {
            get { return GetProperty(() => UserName); }
            set { SetProperty(() => UserName, value); }
        }

        /// <summary>
        /// The plain text lives only in memory: the property is marked NoDataMember and has no
        /// DataMember, so the data contract carries the password solely through EncryptedPassword.
        /// </summary>
        [SkipDump]
        [NoDataMember]
        public string Password
        {
            get { return _password; }
            set
            {

                // Equal strings, null included, stop here, so assigning the same password again
                // neither re-encrypts nor reaches RaisePropertyChanged.
                if (_password == value)
                    return;


                _password = value;

                // Each new plain value is encrypted at once, so _encryptedPassword already holds
                // the matching cipher text by the time the Password change is announced.
                var newValue = Encrypter.Encrypt(value);

                // The comparison only skips a redundant store; either way _encryptedPassword ends
                // up equal to newValue.
                if (newValue != _encryptedPassword)
                    _encryptedPassword = newValue;

                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => Password));
            }
        }

        private string _password = null;

        /// <summary>
        /// This is the member that persists the password. When a data contract is read back, this
        /// setter runs and rebuilds _password by decrypting, which keeps the two fields paired.
        /// </summary>
        [DataMember]
        [SkipDump]
        public string EncryptedPassword
        {
            get
            {
                return _encryptedPassword;
            }
            set
            {
                _encryptedPassword = value;

                var v = Encrypter.Decrypt(value);
                // If the decrypted text equals TestPassword, _password keeps its previous value
                // and no change is raised, although _encryptedPassword was already replaced above;
                // any other result, for example cipher text decrypting to "abc", becomes the new
                // Password. Writing the field directly rather than the Password property avoids
                // encrypting again and overwriting the value just stored.
                if (v != TestPassword)
                {
                    _password = v;

                    ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => Password));
                }
            }
        }

        private string _encryptedPassword = string.Empty;

        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            var rr = Ex.Translate("This field cannot be empty");

            if (Ex.OR(propertyName, () => StringToCheck))
                if (CheckType == CheckHTTP_CheckTypes.CheckPage && string.IsNullOrEmpty(StringToCheck))
                {
                    @continue = false;
                    return rr;
                }

            // Credentials matter only while UseAuthentication is true; with it off, blank UserName
            // and Password go straight on to the base.
            if (Ex.OR(propertyName, () => UserName))
                if (UseAuthentication && string.IsNullOrWhiteSpace(UserName))
                {
                    @continue = false;
                    return rr;
                }

            // Reads the plain password through the getter, so a value restored through
            // EncryptedPassword is checked after decryption.
            if (Ex.OR(propertyName, () => Password))
                if (UseAuthentication && string.IsNullOrWhiteSpace(Password))
                {
                    @continue = false;
                    return rr;
                }

            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    [Serializable()]
    [DataContract()]
    [CheckType(typeof(CheckHTTP_Check))]
    [NoComputersPropertiesAttribute]
    public class CheckHTTP_AllProperties : landetro.NSM.Properties.CheckAllProperties<CheckHTTP_CustomProperties>
    {
    }

    [Serializable()]
    public class CheckHTTP_Check : Check<CheckHTTP_AllProperties>
    {
        public CheckHTTP_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        { }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            // Hands args and result to MISC.Instance.CheckHTTP; nothing is returned here.
            MISC.Instance.CheckHTTP(args, result);
        }
    }
    #endregion

    #region FTP
    /// <summary>
    /// Mirrors the HTTP settings without the page-content options. It adds a Port defaulting to 21,
    /// the standard FTP control port, and UseAuthentication defaults to true, so the credential
    /// rules below apply unless that setting is turned off.
    /// </summary>
    [Serializable()]
    [DataContract()]
    [CT("FTP")]
    [CD("Check the availability of FTP sites through specified ports")]
    [TPC("Custom properties")]
    [CheckCategory(CheckCategories.NetworkInternet)]
    public class CheckFTP_CustomProperties : CustomCheckPropeties
    {
        [DataMember]
        [MinimIntValue(0)]
        [System.ComponentModel.DefaultValue(21)]
        public int Port
        {
            get { return GetProperty(() => Port); }
            set { SetProperty(() => Port, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(true)]
        public bool UseAuthentication
        {
            get { return GetProperty(() => UseAuthentication); }
            set { SetProperty(() => UseAuthentication, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(false)]
        public bool UseProxyServer
        {
            get { return GetProperty(() => UseProxyServer); }
            set { SetProperty(() => UseProxyServer, value); }
        }

        [DataMember]
        [NotNullOrWhiteSpace()]
        public string Host
        {
            get { return GetProperty(() => Host); }
            set { SetProperty(() => Host, value); }
        }

        [DataMember]
        [SkipDump]
        public string UserName
        {
            get { return GetProperty(() => UserName); }
            set { SetProperty(() => UserName, value); }
        }

        /// <summary>
        /// Same pairing as the HTTP Password: plain text held in memory, its encryption kept in
        /// _encryptedPassword, and a Password change raised only when the value really differs.
        /// </summary>
        [SkipDump]
        [NoDataMember]
        public string Password
        {
            get { return _password; }
            set
            {

                if (_password == value)
                    return;


                _password = value;

                var newValue = Encrypter.Encrypt(value);

                if (newValue != _encryptedPassword)
                    _encryptedPassword = newValue;

                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => Password));
            }
        }

        private string _password = null;

        [DataMember]
        [SkipDump]
        public string EncryptedPassword
        {
            get
            {
                return _encryptedPassword;
            }
            set
            {
                _encryptedPassword = value;

                var v = Encrypter.Decrypt(value);
                // The same TestPassword rule as in the HTTP settings: that decrypted value leaves
                // _password untouched and raises nothing.
                if (v != TestPassword)
                {
                    _password = v;

                    ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => Password));
                }
            }
        }

        private string _encryptedPassword = string.Empty;

        /// <summary>
        /// The same credential rules as the HTTP check, without the StringToCheck case; a blank
        /// UserName or Password while UseAuthentication is true returns the message and stops
        /// before the base.
        /// </summary>
        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            var rr = Ex.Translate("This field cannot be empty");

            if (Ex.OR(propertyName, () => UserName))
                if (UseAuthentication && string.IsNullOrWhiteSpace(UserName))
                {
                    @continue = false;
                    return rr;
                }

            if (Ex.OR(propertyName, () => Password))
                if (UseAuthentication && string.IsNullOrWhiteSpace(Password))
                {
                    @continue = false;
                    return rr;
                }

            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    [Serializable()]
    [DataContract()]
    [CheckType(typeof(CheckFTP_Check))]
    [NoComputersPropertiesAttribute]
    public class CheckFTP_AllProperties : landetro.NSM.Properties.CheckAllProperties<CheckFTP_CustomProperties>
    {
    }

    [Serializable()]
    public class CheckFTP_Check : Check<CheckFTP_AllProperties>
    {
        public CheckFTP_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        { }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            MISC.Instance.FTP(args, result);
        }
    }
    #endregion

    #region FileSize

    /// <summary>
    /// Names a file on the target computer and a size threshold. SizeValue is a long, so thresholds
    /// beyond the int range fit, and UMType has no default attribute.
    /// </summary>
    [Serializable()]
    [DataContract()]
    [CT("File size")]
    [CD("Check the size of a file on the target computer(s)")]
    [TPC("Custom properties")]
    [WMI()]
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    public class FileSize_CustomProperties :CustomCheckPropeties
    {

        [DataMember]
        [SkipDefaultValue]
        [NotNullOrWhiteSpace()]
        [System.ComponentModel.DefaultValue(@"c:\Windows\notepad.exe")]
        public string FileName
        {
            get { return GetProperty(() => FileName); }
            set { SetProperty(() => FileName, value); }
        }

        [DataMember]
        [System.ComponentModel.DefaultValue(1024)]
        [MinimIntValue(1)]
        public long SizeValue
        {
            get { return GetProperty(() => SizeValue); }
            set { SetProperty(() => SizeValue, value); }
        }

        [DataMember]
        public UMTypes UMType
        {
            get { return GetProperty(() => UMType); }
            set { SetProperty(() => UMType, value); }
        }
    }


    [Serializable()]
    [DataContract()]
    [CheckType(typeof(FileSize_Check))]
    public class FileSize_AllProperties : landetro.NSM.Properties.CheckAllProperties<FileSize_CustomProperties>
    {
    }

    [Serializable()]
    public class FileSize_Check : Check<FileSize_AllProperties>
    {
        /// <summary>
        /// FileSize_Check Constructor
        /// </summary>
        /// <param name="propertiesId">the ID of the property package</param>
        /// <param name="computerId">the ID of the computer</param>
        public FileSize_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        { }

        /// <summary>
        /// Reads through WMI.Instance.FileSize, in line with the WMI marker on
        /// FileSize_CustomProperties.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            WMI.Instance.FileSize(args, result);
        }
    
    }
    #endregion

}
