/*
 * Defines the printer availability check in three parts: a settings class naming the printer, a
 * properties class whose CheckType attribute lets CreateCheck build
 * LinuxPrinterAvailability_Check, and that check, which forwards each attempt to
 * SSH.Instance.LinuxPrinterAvailability.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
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
    [CD("Check the status of a printer connected on the target computer(s)")]
    [TPC("Custom properties")]
    [CT("Printer availability")]
    [CH("")]
    public class LinuxPrinterAvailability_CustomProperties : CustomCheckPropeties
    {
        #region Properties

        /// <summary>
        /// Printer to query; it must not be null or whitespace, and its default is a sample model
        /// name.
        /// </summary>
        [DataMember]
        [DefaultValue("HP LaserJet 5L")]
        [NotNullOrWhiteSpace]
        public string PrinterName
        {
            get { return GetProperty<string>(() => PrinterName); }
            set { SetProperty<string>(() => PrinterName, value); }
        }
        #endregion Properties
    }

    [Serializable]
    [DataContract]
    [CheckType(typeof(LinuxPrinterAvailability_Check))]
    public class LinuxPrinterAvailability_AllProperties : CheckAllProperties<LinuxPrinterAvailability_CustomProperties> { }

    [Serializable]    
    public class LinuxPrinterAvailability_Check : Check<LinuxPrinterAvailability_AllProperties>
    {
        public LinuxPrinterAvailability_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }

        /// <summary>
        /// Forwards to SSH; a thrown exception is caught and recorded on the result by the base
        /// Run.
        /// </summary>
        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.LinuxPrinterAvailability(args, result);   
        }
    }
}
