/*
 * Defines eight checks, each built from three classes. A custom-properties class holds the
 * options, with defaults and limits given by attributes. An all-properties class wraps it through
 * CheckAllProperties and names the check class in its CheckType attribute. A check class is built
 * from a properties id and a computer id, and its CustomRun hands the run arguments and the result
 * object to one method on an engine singleton. The validation overrides fall through to the base
 * validation whenever their own rule does not reject the value.
 */
namespace landetro.NSM.CustomProperties
{
    using landetro.NSM.Attributes;
    using landetro.NSM.Properties;
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    /// <summary>
    /// Options for the firewall check: three profile flags, at least one of which must stay set.
    /// The defaults (domain and standard on, public off) satisfy that rule.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Check the status of Microsoft firewall"), CT("Microsoft firewall not enabled"), DataContract, CH, TPC("Custom properties")]
    public class MSFirewallNotEnabled_CustomProperties : CustomCheckPropeties
    {
        [DefaultValue(true), DataMember]
        public bool CheckDomainProfile
        {
            get { return GetProperty(() => this.CheckDomainProfile); }
            set { SetProperty(() => this.CheckDomainProfile, value); }
        }

        [DefaultValue(false), DataMember]		
        public bool CheckPublicProfile
        {
            get { return GetProperty(() => this.CheckPublicProfile); }
            set { SetProperty(() => this.CheckPublicProfile, value); }
        }
		
        [DefaultValue(true), DataMember]		
        public bool CheckStandardProfile
        {
            get { return GetProperty(() => this.CheckStandardProfile); }
            set { SetProperty(() => this.CheckStandardProfile, value); }
        }

        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            if (Ex.OR(propertyName, () => this.CheckDomainProfile, () => this.CheckPublicProfile, () => this.CheckStandardProfile))
            {
                // The rule reads the three properties themselves, not propertyValue, so it judges
                // the combined state of all flags.
                if (!CheckDomainProfile && !CheckPublicProfile && !CheckStandardProfile)
                {
                    @continue = false;
                    return Ex.Translate("check at least one option");
                }
            }
            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    /// <summary>
    /// CheckType ties this properties type to MSFirewallNotEnabled_Check.
    /// </summary>
    [Serializable, DataContract]
    [CheckType(typeof(MSFirewallNotEnabled_Check))]
    public class MSFirewallNotEnabled_AllProperties : CheckAllProperties<MSFirewallNotEnabled_CustomProperties>
    {

    }

    [Serializable]
    public class MSFirewallNotEnabled_Check : Checks.Check<MSFirewallNotEnabled_AllProperties>
    {
        public MSFirewallNotEnabled_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        /// <summary>
        /// The whole check is delegated to Engine.WMIRegistry.Instance, which receives the run
        /// arguments and the result object.
        /// </summary>
        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            Engine.WMIRegistry.Instance.MSFirewallNotEnabled(args, result);
        }
    }

	/// <summary>
	/// Options for the installed-applications check: OperationType (default AtLeastOne) and a
	/// signature list that must not be null or whitespace.
	/// </summary>
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks if some applications are installed"), CT("Installed applications"), DataContract, CH, TPC("Custom properties")]
    public class InstalledApplications_CustomProperties : CustomCheckPropeties
    {
        [DefaultValue(CheckInstalledApplicationsOperationTypes.AtLeastOne), DataMember]
        public CheckInstalledApplicationsOperationTypes OperationType
        {
            get { return GetProperty(() => this.OperationType); }
            set { SetProperty(() => this.OperationType, value); }
        }

        /// <summary>
        /// There is no DefaultValue attribute here; the default for this property comes from
        /// GetDefaultValue below.
        /// </summary>
        [DataMember, NotNullOrWhiteSpace]
        public string ApplicationSignatures
        {
            get { return GetProperty(() => this.ApplicationSignatures); }
            set { SetProperty(() => this.ApplicationSignatures, value); }
        }

        /// <summary>
        /// Supplies the signature default in code. For ApplicationSignatures it sets
        /// hasDefaultValue and returns a fixed comma-separated string whose first entry is quoted
        /// and keeps a trailing space. Every other property name falls through to the base lookup.
        /// </summary>
        protected override object GetDefaultValue(object instance, string propertyName, out bool hasDefaultValue)
        {
            if (Ex.OR(propertyName, () => this.ApplicationSignatures))
            {
               string @default = "\"ISA \", Threat management gateway, Internet security, Online armor, Firewall";
               hasDefaultValue = true;
               return @default;
            }
            return base.GetDefaultValue(instance, propertyName, out hasDefaultValue);
        }
    }

    [Serializable, DataContract]
    [CheckType(typeof(InstalledApplications_Check))]
    public class InstalledApplications_AllProperties : CheckAllProperties<InstalledApplications_CustomProperties>
    {

    }

    [Serializable]
    public class InstalledApplications_Check : Checks.Check<InstalledApplications_AllProperties>
    {
        public InstalledApplications_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.WMIRegistry.Instance.InstalledApplications with the same
            // arguments and result.
            Engine.WMIRegistry.Instance.InstalledApplications(args, result);
        }
    }

    /// <summary>
    /// Options for the volume-encryption check: a single drive, default C.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks if there are volumes encrypted by Microsoft products"), CT("Volumes not encrypted"), DataContract, CH, WMI, TPC("Custom properties")]
    public class VolumesNotEncryptedByMS_CustomProperties : CustomCheckPropeties
    {
        [NotNullOrWhiteSpace, DefaultValue("C"), DataMember]
        public string Disk
        {
            get { return GetProperty(() => this.Disk); }
            set { SetProperty(() => this.Disk, value); }
        }

        /// <summary>
        /// Accepts a drive given as one letter or as a letter plus a colon, and the upper-cased
        /// first character must lie in 65 to 90, the codes of 'A' to 'Z'. Examples: "c" and "D:"
        /// pass, "CD" fails the colon test, "C:\" fails on length 3, and "1" fails because 49 is
        /// below 65. An empty string matches none of the branches and goes on to the base
        /// validation, as does every other property.
        /// </summary>
        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            string wrongDiskK = Ex.Translate("Invalid disk");
            // The comparison is case-sensitive (ignoreCase is false), and a result of 0 means the
            // names are equal.
            if (0 == string.Compare(propertyName, Ex.N(() => this.Disk), false))
            {
                if (this.Disk.Length > 2)
                {
                    // Rejections here return the message but leave @continue untouched, unlike the
                    // firewall rule.
                    return wrongDiskK;
                }
                else if (this.Disk.Length == 2 && !this.Disk.EndsWith(":"))
                {
                    return wrongDiskK;
                }
                else if (this.Disk.Length == 1 || this.Disk.Length == 2)
                {
                    // Only the first character is tested; for length 2 the second has already been
                    // shown to be ':'.
                    char c = this.Disk.ToUpperInvariant().ToCharArray()[0];
                    if ((int)c < 65 || (int)c > 90)
                    {
                        return wrongDiskK;
                    }
                }
            }
            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    [Serializable, DataContract]
    [CheckType(typeof(VolumesNotEncryptedByMS_Check))]
    public class VolumesNotEncryptedByMS_AllProperties : CheckAllProperties<VolumesNotEncryptedByMS_CustomProperties>
    {
    }

    [Serializable]
    public class VolumesNotEncryptedByMS_Check : Checks.Check<VolumesNotEncryptedByMS_AllProperties>
    {
        public VolumesNotEncryptedByMS_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // This check runs through Engine.WMI.Instance rather than the registry engine.
            Engine.WMI.Instance.VolumesNotEncryptedByMS(args, result);
        }
    }

    /// <summary>
    /// Options for the inactive-users check: DaysElapsed, held to at least 1 by its attribute,
    /// default 30.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks if there are inactive users"), CT("Inactive users"), DataContract, CH, TPC("Custom properties")]
    public class InactiveUsers_CustomProperties : CustomCheckPropeties
    {
        [MinimIntValue(1), DefaultValue(30), DataMember]
        public int DaysElapsed
        {
            get { return GetProperty(() => this.DaysElapsed); }
            set { SetProperty(() => this.DaysElapsed, value); }
        }
    }

    [Serializable, DataContract]
    [CheckType(typeof(InactiveUsers_Check))]
    public class InactiveUsers_AllProperties : CheckAllProperties<InactiveUsers_CustomProperties>
    {

    }

    [Serializable]
    public class InactiveUsers_Check : Checks.Check<InactiveUsers_AllProperties>
    {
        public InactiveUsers_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.MISC.Instance.InactiveUsers.
            Engine.MISC.Instance.InactiveUsers(args, result);
        }
    }

    /// <summary>
    /// This class declares no options of its own.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks the status of IPSec policies"), CT("IP Sec policy status"), DataContract, CH, TPC("Custom properties")]
    public class IPSecPolicy_CustomProperties : CustomCheckPropeties
    {
    }

    [Serializable, NotUsed, DataContract]
    [CheckType(typeof(IPSecPolicy_Check))]
    public class IPSecPolicy_AllProperties : CheckAllProperties<IPSecPolicy_CustomProperties>
    {

    }

    [Serializable]
    public class IPSecPolicy_Check : Checks.Check<IPSecPolicy_AllProperties>
    {
        public IPSecPolicy_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.MISC.Instance.IPSecPolicy.
            Engine.MISC.Instance.IPSecPolicy(args, result);
        }
    }

    /// <summary>
    /// This class declares no options of its own.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks the audit status of all event categories in the audit policy "), CT("Audit policy"), DataContract, CH, TPC("Custom properties")]
    public class AuditPolicy_CustomProperties : CustomCheckPropeties
    {

    }

    [Serializable, DataContract]
    [CheckType(typeof(AuditPolicy_Check))]
    public class AuditPolicy_AllProperties : CheckAllProperties<AuditPolicy_CustomProperties>
    {

    }

    [Serializable]
    public class AuditPolicy_Check : Checks.Check<AuditPolicy_AllProperties>
    {
        public AuditPolicy_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.MISC.Instance.AuditPolicy.
            Engine.MISC.Instance.AuditPolicy(args, result);
        }
    }

    /// <summary>
    /// Carries the same DaysElapsed limits and default as the inactive-users options (at least 1,
    /// default 30).
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Checks the domain controllers if there are inactive machines in the domain."), CT("Inactive domain machines"), DataContract, CH, TPC("Custom properties")]
    public class InactiveComputers_CustomProperties : CustomCheckPropeties
    {
        [MinimIntValue(1), DefaultValue(30), DataMember]
        public int DaysElapsed
        {
            get { return GetProperty(() => this.DaysElapsed); }
            set { SetProperty(() => this.DaysElapsed, value); }
        }
    }

    [Serializable, DataContract]
    [CheckType(typeof(InactiveComputers_Check))]
    public class InactiveComputers_AllProperties : CheckAllProperties<InactiveComputers_CustomProperties>
  {

  }

    [Serializable]
    public class InactiveComputers_Check : Checks.Check<InactiveComputers_AllProperties>
    {
        public InactiveComputers_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.MISC.Instance.InactiveComputers.
            Engine.MISC.Instance.InactiveComputers(args, result);
        }
    }

    /// <summary>
    /// Free-space options: a drive with the same rule as the encryption check, plus Value, bounded
    /// 1 to 100 by its attributes and defaulting to 10, held as a long.
    /// </summary>
    [CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
    [Serializable, CD("Check for disk free space on the target computer(s)"), CT("Disk space (percent)"), WMI, DataContract, CH, TPC("Custom properties")]
    public class DiskSpacePercent_CustomProperties : CustomCheckPropeties
    {
        [DataMember, NotNullOrWhiteSpace, DefaultValue("C")]
        public string Disk
        {
            get { return GetProperty(() => this.Disk); }
            set { SetProperty(() => this.Disk, value); }
        }

        [DataMember, MaximIntValue(100), MinimIntValue(1), DefaultValue(10)]
        public long Value
        {
            get { return GetProperty(() => this.Value); }
            set { SetProperty(() => this.Value, value); }
        }

        /// <summary>
        /// Uses the same drive validation as VolumesNotEncryptedByMS_CustomProperties. Value is not
        /// checked here and is left to the base validation.
        /// </summary>
        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            string wrongDiskK = Ex.Translate("Invalid disk");
            if (0 == string.Compare(propertyName, Ex.N(() => this.Disk), false))
            {
                if (this.Disk.Length > 2)
                {
                    return wrongDiskK;
                }
                else if (this.Disk.Length == 2 && !this.Disk.EndsWith(":"))
                {
                    return wrongDiskK;
                }
                else if (this.Disk.Length == 1 || this.Disk.Length == 2)
                {
                    char c = this.Disk.ToUpperInvariant().ToCharArray()[0];
                    if ((int)c < 65 || (int)c > 90)
                    {
                        return wrongDiskK;
                    }
                }
            }
            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    [Serializable, DataContract]
    [CheckType(typeof(DiskSpacePercent_Check))]
    public class DiskSpacePercent_AllProperties : CheckAllProperties<DiskSpacePercent_CustomProperties>
    {
    }

    [Serializable]
    public class DiskSpacePercent_Check : Checks.Check<DiskSpacePercent_AllProperties>
    {
        public DiskSpacePercent_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId) { }

        protected override void CustomRun(Checks.ICheckRunArguments args, Checks.CheckResult result)
        {
            // Delegates to Engine.WMI.Instance.DiskSpacePercent.
            Engine.WMI.Instance.DiskSpacePercent(args, result);
        }
    }
}
