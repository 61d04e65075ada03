/*
 * Gives typed, read-only access to a Win32_Printer snapshot held in the values dictionary. Each
 * property indexes the dictionary by its _COL name and converts the boxed WMI value. Most getters
 * unbox directly, so an absent column throws KeyNotFoundException and a null value in a
 * non-nullable getter throws NullReferenceException; string getters pass null through.
 * Array-valued string properties are flattened to comma-separated text, while numeric arrays are
 * returned as stored. Static strings give a four-column minimal list, the wildcard, a null filter
 * and the WMI class name.
 */
using System;
using System.Management;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        public partial class Win32_Printer_MOW : IWMI_MOW
        {
            // Common Wmi Field Definitions:
public string CurrentPaperType { 
    get {
        return (string)values[CurrentPaperType_COL];
    }
}
public bool Default { 
    get {
        return (bool)values[Default_COL];
    }
}
/// <summary>
/// The cast returns the stored array reference itself; no copy is made here, and a null value comes
/// back as null.
/// </summary>
public ushort[] DefaultCapabilities { 
    get {
        return (ushort[])values[DefaultCapabilities_COL];
    }
}
public uint DefaultCopies { 
    get {
        return (uint)values[DefaultCopies_COL];
    }
}
public ushort DefaultLanguage { 
    get {
        return (ushort)values[DefaultLanguage_COL];
    }
}
public string DefaultMimeType { 
    get {
        return (string)values[DefaultMimeType_COL];
    }
}
public uint DefaultNumberUp { 
    get {
        return (uint)values[DefaultNumberUp_COL];
    }
}
public string DefaultPaperType { 
    get {
        return (string)values[DefaultPaperType_COL];
    }
}
public uint DefaultPriority { 
    get {
        return (uint)values[DefaultPriority_COL];
    }
}
public string Description { 
    get {
        return (string)values[Description_COL];
    }
}
public ushort DetectedErrorState { 
    get {
        return (ushort)values[DetectedErrorState_COL];
    }
}
public string DeviceID { 
    get {
        return (string)values[DeviceID_COL];
    }
}
public bool Direct { 
    get {
        return (bool)values[Direct_COL];
    }
}
public bool DoCompleteFirst { 
    get {
        return (bool)values[DoCompleteFirst_COL];
    }
}
public string DriverName { 
    get {
        return (string)values[DriverName_COL];
    }
}
public bool EnableBIDI { 
    get {
        return (bool)values[EnableBIDI_COL];
    }
}
public bool EnableDevQueryPrint { 
    get {
        return (bool)values[EnableDevQueryPrint_COL];
    }
}
/// <summary>
/// A nullable cast, so a null stored value yields null instead of throwing. A present value must
/// still be a boxed bool.
/// </summary>
public bool? ErrorCleared { 
    get {
        return (bool?)values[ErrorCleared_COL];
    }
}
public string ErrorDescription { 
    get {
        return (string)values[ErrorDescription_COL];
    }
}
public string ErrorInformation { 
    get {
        return (string)values[ErrorInformation_COL];
    }
}
public ushort ExtendedDetectedErrorState { 
    get {
        return (ushort)values[ExtendedDetectedErrorState_COL];
    }
}
public ushort ExtendedPrinterStatus { 
    get {
        return (ushort)values[ExtendedPrinterStatus_COL];
    }
}
public bool Hidden { 
    get {
        return (bool)values[Hidden_COL];
    }
}
public uint HorizontalResolution { 
    get {
        return (uint)values[HorizontalResolution_COL];
    }
}
/// <summary>
/// The raw object is handed to DmtfToDateTime; any null or format handling is left to that helper.
/// </summary>
public DateTime InstallDate { 
    get {
        return DmtfToDateTime(values[InstallDate_COL]);
    }
}
public uint JobCountSinceLastReset { 
    get {
        return (uint)values[JobCountSinceLastReset_COL];
    }
}
public bool KeepPrintedJobs { 
    get {
        return (bool)values[KeepPrintedJobs_COL];
    }
}
public ushort[] LanguagesSupported { 
    get {
        return (ushort[])values[LanguagesSupported_COL];
    }
}
/// <summary>
/// Like ErrorCleared, null becomes null, but a non-null value must be exactly a boxed uint.
/// </summary>
public uint? LastErrorCode { 
    get {
        return (uint?)values[LastErrorCode_COL];
    }
}
public bool Local { 
    get {
        return (bool)values[Local_COL];
    }
}
public string Location { 
    get {
        return (string)values[Location_COL];
    }
}
public ushort MarkingTechnology { 
    get {
        return (ushort)values[MarkingTechnology_COL];
    }
}
public uint MaxCopies { 
    get {
        return (uint)values[MaxCopies_COL];
    }
}
public uint MaxNumberUp { 
    get {
        return (uint)values[MaxNumberUp_COL];
    }
}
public uint MaxSizeSupported { 
    get {
        return (uint)values[MaxSizeSupported_COL];
    }
}
/// <summary>
/// Example: a stored array {"text/plain", "application/pdf"} becomes "text/plain, application/pdf".
/// A stored string is returned unchanged, null stays null, and any other type throws
/// InvalidCastException.
/// </summary>
public string MimeTypesSupported { 
    get {
        return values[MimeTypesSupported_COL] is string[] mimeTypes ? string.Join(", ", mimeTypes) : (string)values[MimeTypesSupported_COL];
    }
}
public string Name { 
    get {
        return (string)values[Name_COL];
    }
}
/// <summary>
/// Same flattening as MimeTypesSupported, joined with a comma and a space.
/// </summary>
public string NaturalLanguagesSupported { 
    get {
        return values[NaturalLanguagesSupported_COL] is string[] languages ? string.Join(", ", languages) : (string)values[NaturalLanguagesSupported_COL];
    }
}
public bool Network { 
    get {
        return (bool)values[Network_COL];
    }
}
public ushort[] PaperSizesSupported { 
    get {
        return (ushort[])values[PaperSizesSupported_COL];
    }
}
public string PaperTypesAvailable { 
    get {
        // Same array-or-string handling as MimeTypesSupported.
        return values[PaperTypesAvailable_COL] is string[] paperTypes ? string.Join(", ", paperTypes) : (string)values[PaperTypesAvailable_COL];
    }
}
public string Parameters { 
    get {
        return (string)values[Parameters_COL];
    }
}
public string PNPDeviceID { 
    get {
        return (string)values[PNPDeviceID_COL];
    }
}
public string PortName { 
    get {
        return (string)values[PortName_COL];
    }
}
public ushort[] PowerManagementCapabilities { 
    get {
        return (ushort[])values[PowerManagementCapabilities_COL];
    }
}
public bool PowerManagementSupported { 
    get {
        return (bool)values[PowerManagementSupported_COL];
    }
}
public string PrinterPaperNames { 
    get {
        // Same array-or-string handling as MimeTypesSupported.
        return values[PrinterPaperNames_COL] is string[] paperNames ? string.Join(", ", paperNames) : (string)values[PrinterPaperNames_COL];
    }
}
public uint PrinterState { 
    get {
        return (uint)values[PrinterState_COL];
    }
}
public ushort PrinterStatus { 
    get {
        return (ushort)values[PrinterStatus_COL];
    }
}
public string PrintJobDataType { 
    get {
        return (string)values[PrintJobDataType_COL];
    }
}
public string PrintProcessor { 
    get {
        return (string)values[PrintProcessor_COL];
    }
}
public uint Priority { 
    get {
        return (uint)values[Priority_COL];
    }
}
public bool Published { 
    get {
        return (bool)values[Published_COL];
    }
}
public bool Queued { 
    get {
        return (bool)values[Queued_COL];
    }
}
public bool RawOnly { 
    get {
        return (bool)values[RawOnly_COL];
    }
}
public string SeparatorFile { 
    get {
        return (string)values[SeparatorFile_COL];
    }
}
public string ServerName { 
    get {
        return (string)values[ServerName_COL];
    }
}
public bool Shared { 
    get {
        return (bool)values[Shared_COL];
    }
}
public string ShareName { 
    get {
        return (string)values[ShareName_COL];
    }
}
public bool SpoolEnabled { 
    get {
        return (bool)values[SpoolEnabled_COL];
    }
}
/// <summary>
/// Unboxes straight to DateTime with no DMTF conversion, unlike InstallDate and TimeOfLastReset, so
/// it succeeds only if a DateTime object was stored.
/// </summary>
public DateTime StartTime { 
    get {
        return (DateTime)values[StartTime_COL];
    }
}
public string Status { 
    get {
        return (string)values[Status_COL];
    }
}
public ushort StatusInfo { 
    get {
        return (ushort)values[StatusInfo_COL];
    }
}
public string SystemCreationClassName { 
    get {
        return (string)values[SystemCreationClassName_COL];
    }
}
public string SystemName { 
    get {
        return (string)values[SystemName_COL];
    }
}
/// <summary>
/// Goes through DmtfToDateTime like InstallDate, not through a direct cast like StartTime and
/// UntilTime.
/// </summary>
public DateTime TimeOfLastReset { 
    get {
        return DmtfToDateTime(values[TimeOfLastReset_COL]);
    }
}
public DateTime UntilTime { 
    get {
        return (DateTime)values[UntilTime_COL];
    }
}
public uint VerticalResolution { 
    get {
        return (uint)values[VerticalResolution_COL];
    }
}
public bool WorkOffline { 
    get {
        return (bool)values[WorkOffline_COL];
    }
}

            // Minimum fields to complete most subsystem processing
            public static string FIELDS_ONE_MIN = "Name, DetectedErrorState, PrinterState, PrinterStatus";
            /// <summary>
            /// The wildcard. FIELDS_ONE_MIN instead lists four columns separated by a comma and a
            /// space, so any parser must trim each entry to match the _COL names exactly.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// A null filter value.
            /// </summary>
            public static string NO_WHERE = null;
            /// <summary>
            /// The WMI class these printer snapshots come from.
            /// </summary>
            public static string WMI_TABLE = "Win32_Printer";
        }
    }
}
