/*
 * Defines the disk partition check in three parts: a settings class naming the mounted partition,
 * a properties class whose CheckType attribute lets CreateCheck build LinuxDiskPartition_Check,
 * and that check, which forwards each attempt to SSH.Instance.LinuxDiskPartition.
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
    [CD("Checks the state of mounted drives on the Linux/Unix based target computer(s)")]
    [TPC("Custom properties")]
    [CT("Disk partition")]
    [CH("")]
    public class LinuxDiskPartition_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Name of the mounted partition to inspect; it must not be null or whitespace, and the
        /// default is only a sample value.
        /// </summary>
        [DataMember]
        [DefaultValue("SS01_Pri_NetSrv")]
        [NotNullOrWhiteSpace]
        public string PartitionName
        {
            get { return GetProperty<string>(() => PartitionName); }
            set { SetProperty<string>(() => PartitionName, value); }
        }
        #endregion Properties
    }

    [Serializable]
    [DataContract]    
    [CheckType(typeof(LinuxDiskPartition_Check))]
    public class LinuxDiskPartition_AllProperties : CheckAllProperties<LinuxDiskPartition_CustomProperties> { }

    [Serializable]
    public class LinuxDiskPartition_Check : Check<LinuxDiskPartition_AllProperties>
    {
        /// <summary>
        /// Takes the properties id and then the computer id, the order in which CreateCheck passes
        /// them.
        /// </summary>
        public LinuxDiskPartition_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxDiskPartition(args, result);   
        }
    }
}
