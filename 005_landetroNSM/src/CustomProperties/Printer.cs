/*
 * Defines the printer availability check. PrinterAvailability_CustomProperties holds the printer
 * name to look for. PrinterAvialability_AllProperties links that name to PrinterAvialability_Check
 * through CheckType. The check's CustomRun forwards its arguments and result to
 * WMI.Instance.PrinterAvialability.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Engine;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[Serializable]
	[CT("Printer availability")]
	[TPC("Custom properties")]
	[CD("Check the status of a printer connected on the target computer(s)")]
	[CH("To run this check, you must configure the printers to be monitored printers on the target computer(s)")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class PrinterAvailability_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("Microsoft XPS Document Writer")]
		[NotNullOrWhiteSpace]
		public String PrinterName
		{
			get { return GetProperty<String>(() => PrinterName); }
			set { SetProperty<String>(() => PrinterName, value); }
		}

		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(PrinterAvialability_Check))]
	public class PrinterAvialability_AllProperties : CheckAllProperties<PrinterAvailability_CustomProperties>
	{ }

	[Serializable]
	public class PrinterAvialability_Check : Check<PrinterAvialability_AllProperties>
	{
		/// <summary>
		/// Both Guids go unchanged to the Check base constructor; the class keeps no state of its
		/// own.
		/// </summary>
		public PrinterAvialability_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.PrinterAvialability(args, result);
		}
	}
}
