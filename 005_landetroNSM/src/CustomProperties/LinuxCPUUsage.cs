/*
 * Defines the CPU usage check in three parts: a settings class holding the usage limit, a
 * properties class whose CheckType attribute lets CreateCheck build LinuxCPUUsage_Check, and that
 * check, which hands each attempt to SSH.Instance.LinuxCPUUsage.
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
    [CD("Check global CPU usage on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("CPU usage")]
    [CH("")]
    public class LinuxCPUUsage_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Declared bounds are 1 to 100 with a default of 50; the value is read and written through
        /// GetProperty and SetProperty, keyed by the property expression.
        /// </summary>
        [DataMember]
        [DefaultValue(50)]
        [MinimIntValue(1)]
        [MaximIntValue(100)]
        public int MaxUsage
        {
            get { return GetProperty<int>(() => MaxUsage); }
            set { SetProperty<int>(() => MaxUsage, value); }
        }
        #endregion Properties
    }

    [Serializable]
    [DataContract]    
    [CheckType(typeof(LinuxCPUUsage_Check))]
    public class LinuxCPUUsage_AllProperties : CheckAllProperties<LinuxCPUUsage_CustomProperties> { }

    [Serializable]
    public class LinuxCPUUsage_Check : Check<LinuxCPUUsage_AllProperties>
    {
        /// <summary>
        /// The signature must stay (Guid, Guid), because CreateCheck builds the check by reflection
        /// with exactly those two arguments.
        /// </summary>
        public LinuxCPUUsage_Check(Guid propertiesId, Guid computerId)
            : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxCPUUsage(args, result);
        }
    }
}
