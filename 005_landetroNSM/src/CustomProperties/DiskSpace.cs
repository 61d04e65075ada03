/*
 * Defines the disk space check. DiskSpace_CustomProperties holds the drive, a comparison type, a
 * size and its unit, and checks the drive string itself before the base validation runs.
 * DiskSpace_AllProperties ties these properties to DiskSpace_Check through its CheckType
 * attribute. The check's CustomRun forwards to WMI.Instance.DiskSpace.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
using landetro.NSM.Engine;

namespace landetro.NSM.CustomProperties
{
	[Serializable]
	[CT("Disk space")]
	[TPC("Custom properties")]
	[CD("Check for disk free space on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class DiskSpace_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("C")]
		[NotNullOrWhiteSpace]
		public string Disk
		{
			get { return GetProperty<string>(() => Disk); }
			set { SetProperty<string>(() => Disk, value); }
		}

		[DefaultValue(DiskSpace_CheckTypes.HasAtLeast)]
		[DataMember()]
		public DiskSpace_CheckTypes CheckType
		{
			get { return GetProperty<DiskSpace_CheckTypes>(() => CheckType); }
			set { SetProperty<DiskSpace_CheckTypes>(() => CheckType, value); }
		}

		[MinimIntValue(1)]
		[DataMember]
		[DefaultValue(1024)]
		[NotNullOrWhiteSpace]
		public Int64 Value
		{
			get { return GetProperty<Int64>(() => Value); }
			set { SetProperty<Int64>(() => Value, value); }
		}

		[DefaultValue(UMTypes.MB)]
		[DataMember]
		public UMTypes UMType
		{
			get { return GetProperty<UMTypes>(() => UMType); }
			set { SetProperty<UMTypes>(() => UMType, value); }
		}

		/// <summary>
		/// Accepts a drive as one letter or as a letter plus colon. For example, "c:" upper-cases
		/// to 'C' (0x43, inside the ASCII range 0x41–0x5A, 'A'–'Z') and passes. "C1" fails for
		/// lacking the colon, "CD:" fails on length, and "1" (0x31) fails the range test. An empty
		/// Disk skips every rule here and goes straight to the base.
		/// </summary>
		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			string errorMessage = "Invalid disk".Translate();

			// The drive rules apply only when propertyName equals, case-sensitively, what Ex.N
			// gives for Disk; every other property falls through to the base validation.
			if (String.Compare(propertyName, Ex.N(() => this.Disk), false) == 0)
			{
				if (Disk.Length > 2)
				{ return errorMessage; }

				if (Disk.Length == 2 && Disk.EndsWith(":") == false)
				{ return errorMessage; }

				if (Disk.Length == 1 || Disk.Length == 2)
				{
					char c = Disk.ToUpperInvariant().ToCharArray()[0];
					if (c < 0x41 || c > 0x5A)
					{ return errorMessage; }
				}
			}

			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(DiskSpace_Check))]
	public class DiskSpace_AllProperties : CheckAllProperties<DiskSpace_CustomProperties>
	{ }

	[Serializable]
	public class DiskSpace_Check : Check<DiskSpace_AllProperties>
	{
		public DiskSpace_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.DiskSpace(args, result);
		}
	}
}
