/*
 * Defines the directory size check in three parts: settings for the folder, a size threshold and
 * its unit; a properties class whose CheckType attribute points CreateCheck at
 * LinuxDirectorySize_Check; and that check, which passes each attempt to
 * SSH.Instance.LinuxDirectorySize.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows.Forms;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Properties;
using static landetro.NSM.Utils;
using landetro.NSM.Engine;

namespace landetro.NSM.CustomProperties
{
    [Serializable]
    [DataContract]
    [Linux]
    [CheckCategory(CheckCategories.LinuxUnixOS, CheckCategories.OperatingSystem)]
    [CD("Check disk space used by a directory on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("Directory size")]
    [CH("")]
    public class LinuxDirectorySize_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Path of the directory to measure; it must not be blank and defaults to /bin.
        /// </summary>
        [DataMember]
        [DefaultValue("/bin")]
        [NotNullOrWhiteSpace]
        public string FolderName
        {
            get { return GetProperty<string>(() => FolderName); }
            set { SetProperty<string>(() => FolderName, value); }
        }

        /// <summary>
        /// Threshold of at least 1, 1024 by default, expressed in the unit chosen by UMType.
        /// </summary>
        [DataMember]
        [DefaultValue(1024)]
        [MinimIntValue(1)]
        public long SizeValue
        {
            get { return GetProperty<long>(() => SizeValue); }
            set { SetProperty<long>(() => SizeValue, value); }
        }

        /// <summary>
        /// Unit for SizeValue; unlike the other two settings, it carries no DefaultValue attribute.
        /// </summary>
        [DataMember]
        public UMTypes UMType
        {
            get { return GetProperty<UMTypes>(() => UMType); }
            set { SetProperty<UMTypes>(() => UMType, value); }
        }
        #endregion Properties
    }

    [Serializable]
    [DataContract]    
    [CheckType(typeof(LinuxDirectorySize_Check))]
    public class LinuxDirectorySize_AllProperties : CheckAllProperties<LinuxDirectorySize_CustomProperties> { }

    [Serializable]
    public class LinuxDirectorySize_Check : Check<LinuxDirectorySize_AllProperties>
    {
        public LinuxDirectorySize_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        /// <summary>
        /// Only forwards to SSH; the base Run handles retries, exceptions and publishing of the
        /// result.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxDirectorySize(args, result);
        }
    }
}
