/*
 * Defines the file existence check in three parts. The settings class holds the path, whether the
 * file should exist and an optional text that must appear in it, with validation that ignores that
 * text when it cannot matter. A properties class has a CheckType attribute that points CreateCheck
 * at LinuxFileExistence_Check, and that check forwards each attempt to
 * SSH.Instance.LinuxFileExistence.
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
    [CD("Check that the file exists, and optionally check if it contains a particular text")]
    [TPC("Custom properties")]
    [CT("File existence")]
    [CH("")]
    public class LinuxFileExistence_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        [DataMember]
        [DefaultValue("/etc/passwd")]
        [NotNullOrWhiteSpace]
        public string FileName
        {
            get { return GetProperty<string>(() => FileName); }
            set { SetProperty<string>(() => FileName, value); }
        }

        /// <summary>
        /// The expected outcome, Exists by default; choosing DoesNotExist also turns off validation
        /// of StringInFile.
        /// </summary>
        [DataMember]
        [DefaultValue(FileExistence_Types.Exists)]
        public FileExistence_Types FileExistence_Types
        {
            get { return GetProperty<FileExistence_Types>(() => FileExistence_Types); }
            set { SetProperty<FileExistence_Types>(() => FileExistence_Types, value); }
        }

        /// <summary>
        /// Off by default, which also turns off validation of StringInFile.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        public bool MustContainsString
        {
            get { return GetProperty<bool>(() => MustContainsString); }
            set { SetProperty<bool>(() => MustContainsString, value); }
        }

        /// <summary>
        /// Empty by default although marked NotNullOrWhiteSpace, which is why ValidateProperty
        /// skips it unless the text is needed.
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [NotNullOrWhiteSpace]
        public string StringInFile
        {
            get { return GetProperty<string>(() => StringInFile); }
            set { SetProperty<string>(() => StringInFile, value); }
        }
        #endregion Properties

        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            if (Ex.OR(propertyName, () => StringInFile))
            {
                if (FileExistence_Types == FileExistence_Types.DoesNotExist)
                {
                    // no need to verify anything else
                    @continue = false;
                    return null;
                }

                if (MustContainsString == false)
                {
                    // no need to verify anything else
                    @continue = false;
                    return null;
                }
            }

            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }
    }

    [Serializable]
    [DataContract]    
    [CheckType(typeof(LinuxFileExistence_Check))]
    public class LinuxFileExistence_AllProperties : CheckAllProperties<LinuxFileExistence_CustomProperties> { }

    [Serializable]
    public class LinuxFileExistence_Check : Check<LinuxFileExistence_AllProperties>
    {
        public LinuxFileExistence_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxFileExistence(args, result);
        }
    }
}
