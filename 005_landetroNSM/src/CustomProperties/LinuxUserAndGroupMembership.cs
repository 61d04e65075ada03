/*
 * Defines the group membership check in three parts: settings for a group and the members allowed
 * in it; a properties class whose CheckType attribute lets CreateCheck build
 * LinuxUserAndGroupMembership_Check; and that check, which forwards each attempt to
 * SSH.Instance.LinuxUserAndGroupMembership.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows.Forms;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Engine;
using landetro.NSM.Properties;
using static landetro.NSM.Utils;

namespace landetro.NSM.CustomProperties
{
    [Serializable]
    [DataContract]
    [Linux]
    [CheckCategory(CheckCategories.LinuxUnixOS, CheckCategories.OperatingSystem)]
    [CD("Check group member on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("Users and groups members")]
    [CH("")]
    public class LinuxUserAndGroupMembership_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Group whose members are checked; it must not be null or whitespace.
        /// </summary>
        [DataMember]
        [DefaultValue("NSMAdm_Grp")]
        [NotNullOrWhiteSpace]
        public string Group
        {
            get { return GetProperty<string>(() => Group); }
            set { SetProperty<string>(() => Group, value); }
        }

        /// <summary>
        /// Held as one string rather than a list; the default names two users separated by a comma
        /// and a space, so any splitting happens wherever the value is read.
        /// </summary>
        [DataMember]
        [DefaultValue("UserOne, UserTwo")]
        [NotNullOrWhiteSpace]
        public string AllowedMembers
        {
            get { return GetProperty<string>(() => AllowedMembers); }
            set { SetProperty<string>(() => AllowedMembers, value); }
        }
        #endregion Properties
    }

    [Serializable]
    [DataContract]    
    [CheckType(typeof(LinuxUserAndGroupMembership_Check))]
    public class LinuxUserAndGroupMembership_AllProperties : CheckAllProperties<LinuxUserAndGroupMembership_CustomProperties> { }

    [Serializable]
    public class LinuxUserAndGroupMembership_Check : Check<LinuxUserAndGroupMembership_AllProperties>
    {
        public LinuxUserAndGroupMembership_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }

        /// <summary>
        /// Forwards to SSH; retries and publishing come from the base Run.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxUserAndGroupMembership(args, result);   
        }
    }
}
