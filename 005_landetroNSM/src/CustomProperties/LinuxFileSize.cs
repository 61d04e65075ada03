/*
 * Defines the file size check in three parts: settings for the file path, a size threshold and its
 * unit; a properties class whose CheckType attribute points CreateCheck at LinuxFileSize_Check;
 * and that check, which passes each attempt to SSH.Instance.LinuxFileSize.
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
    [CD("Check the size of a file on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("File size")]
    [CH("")]
    public class LinuxFileSize_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Full path of the file to measure; it must not be blank and defaults to /etc/passwd.
        /// </summary>
        [DataMember]
        [DefaultValue("/etc/passwd")]
        [NotNullOrWhiteSpace]
        public string FileName
        {
            get { return GetProperty<string>(() => FileName); }
            set { SetProperty<string>(() => FileName, value); }
        }

        /// <summary>
        /// Threshold of at least 1, 1024 by default, measured in the unit chosen by UMType.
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
        /// Unit for SizeValue; it has no DefaultValue attribute, unlike the path and the threshold.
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
    [CheckType(typeof(LinuxFileSize_Check))]
    public class LinuxFileSize_AllProperties : CheckAllProperties<LinuxFileSize_CustomProperties> { }

    [Serializable]
    public class LinuxFileSize_Check : Check<LinuxFileSize_AllProperties>
    {
        public LinuxFileSize_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        /// <summary>
        /// Forwards to SSH; retries, error capture and publishing come from the base Run.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxFileSize(args, result);
        }
    }
}
