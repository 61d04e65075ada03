/*
 * Defines the process running check in three parts: a settings class naming the process, and a
 * properties class whose CheckType attribute points CreateCheck at
 * LinuxProcessRunning_UIHelperCheck. That check class, despite its name, is the one that runs and
 * forwards each attempt to SSH.Instance.LinuxProcessRunning.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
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
    [CD("Check processes running on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("Process running")]
    [CH("")]
    public class LinuxProcessRunning_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Process to look for; it must not be blank and defaults to init.
        /// </summary>
        [DataMember]
        [DefaultValue("init")]
        [NotNullOrWhiteSpace]
        public string ProcessName
        {
            get { return GetProperty<string>(() => ProcessName); }
            set { SetProperty<string>(() => ProcessName, value); }
        }
        #endregion Properties
    }

    /// <summary>
    /// CheckType names LinuxProcessRunning_UIHelperCheck, so renaming that class means updating
    /// this attribute. The class's (Guid, Guid) constructor must also stay, because CreateCheck
    /// uses it.
    /// </summary>
    [Serializable]
    [DataContract]        
    [CheckType(typeof(LinuxProcessRunning_UIHelperCheck))]
    public class LinuxProcessRunning_AllProperties : CheckAllProperties<LinuxProcessRunning_CustomProperties> { }

    [Serializable]    
    public class LinuxProcessRunning_UIHelperCheck : Check<LinuxProcessRunning_AllProperties>
    {
        public LinuxProcessRunning_UIHelperCheck(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxProcessRunning(args, result);
        }
    }
}
