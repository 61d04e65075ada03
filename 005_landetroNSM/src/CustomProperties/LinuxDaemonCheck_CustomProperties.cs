/*
 * Holds only the settings for a Linux daemon check: which daemon to look at and which status is
 * expected, both stored through GetProperty and SetProperty.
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
    [CD("Check if the target daemon is running on the target Linux computer(s)")]
    [TPC("Custom properties")]
    [CT("Daemon")]
    [CH("")]
    public class LinuxDaemonCheck_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Must not be null or whitespace; the default is ssh.
        /// </summary>
        [DataMember]
        [DefaultValue("ssh")]
        [NotNullOrWhiteSpace]
        public string DaemonName
        {
            get { return GetProperty<string>(() => DaemonName); }
            set { SetProperty<string>(() => DaemonName, value); }
        }

        /// <summary>
        /// The expected state of the daemon; it defaults to IsStopped.
        /// </summary>
        [DataMember]
        [DefaultValue(DaemonStatusTypes.IsStopped)]
        public DaemonStatusTypes Status
        {
            get { return GetProperty<DaemonStatusTypes>(() => Status); }
            set { SetProperty<DaemonStatusTypes>(() => Status, value); }
        }
        #endregion Properties
    }
}
