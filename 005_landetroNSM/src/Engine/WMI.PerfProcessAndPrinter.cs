/*
 * Wraps single WMI result objects for two classes, process performance counters and printers, as
 * typed read-only properties over a dictionary of raw property values keyed by name. For printers,
 * the constructor takes a comma-separated field list and a ManagementObject. It copies only the
 * listed printer properties into the dictionary, or all of them when the list is null or "*", and
 * keeps the object's string form. Each getter then looks up its key and casts the stored object to
 * the property's type; two getters first join a string array into one comma-separated string. The
 * process wrapper exposes counter getters over the same kind of keyed lookup, plus static strings
 * for the WMI class name, field lists and an absent filter. A getter works only when its key was
 * copied in at construction, so the field list chosen then decides which getters can be read
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        #region WQL Classes
        #region Win32_PerfRawData_PerfProc_Process
        public partial class Win32_PerfRawData_PerfProc_Process_MOW : landetro.NSM.Interfaces.IWMI_MOW 
        {
            #region Win32_PerfRawData_PerfProc_Process

            /// <summary>
            /// Name of the WMI class whose instances this wrapper represents, kept beside the
            /// field-list strings below. It is a plain mutable static, so any assignment to it
            /// changes it for every caller in the process.
            /// </summary>
            public static string WMI_TABLE = "Win32_PerfRawData_PerfProc_Process";

            /// <summary>
            /// Raw counter exposed as stored, with no conversion applied by the getter.
            /// </summary>
            public ulong IOOtherBytesPerSec
            {
                get
                {
                    // The cast is an unboxing cast, so the stored object must be exactly a boxed
                    // ulong. A boxed uint or long throws InvalidCastException, and a null value
                    // throws NullReferenceException rather than returning zero.
                    return (ulong)values[IOOtherBytesPerSec_COL];
                }
            }

            public string Name
            {
                get
                {
                    // A reference cast, so a null stored value comes back as null instead of
                    // throwing, unlike the value-type getters in this class.
                    return (string)values[Name_COL];
                }
            }

            public uint PageFaultsPerSec
            {
                get
                {
                    // Unboxed as uint, not ulong, so the stored object must be a boxed uint
                    // exactly; a boxed ulong of the same number would fail the cast.
                    return (uint)values[PageFaultsPerSec_COL];
                }
            }

            public ulong PageFileBytes
            {
                get
                {
                    // Same exact-type rule as the other ulong getters: the stored object must be a
                    // boxed ulong.
                    return (ulong)values[PageFileBytes_COL];
                }
            }

            public ulong PageFileBytesPeak
            {
                get
                {
                    return (ulong)values[PageFileBytesPeak_COL];
                }
            }

            public ulong PercentPrivilegedTime
            {
                get
                {
                    // From here on the key is produced by nameof, so it always equals the
                    // property's own name, here "PercentPrivilegedTime". Renaming the property
                    // therefore renames the key it looks up as well.
                    return (ulong)values[nameof(PercentPrivilegedTime)];
                }
            }

            public ulong PercentProcessorTime
            {
                get
                {
                    // The getter returns the stored number unchanged; it does no division or
                    // scaling, so the value is not turned into a percentage here despite the name.
                    return (ulong)values[nameof(PercentProcessorTime)];
                }
            }

            public ulong PercentUserTime
            {
                get
                {
                    // Same lookup as the two getters above, keyed by "PercentUserTime".
                    return (ulong)values[nameof(PercentUserTime)];
                }
            }

            public uint PoolNonpagedBytes
            {
                get
                {
                    // Unboxed as uint, so the stored object must be a boxed uint; a boxed ulong
                    // holding the same number throws InvalidCastException.
                    return (uint)values[nameof(PoolNonpagedBytes)];
                }
            }

            public uint PoolPagedBytes
            {
                get
                {
                    return (uint)values[nameof(PoolPagedBytes)];
                }
            }

            public uint PriorityBase
            {
                get
                {
                    // Returned as stored; the getter does not map the number to any named priority
                    // level.
                    return (uint)values[nameof(PriorityBase)];
                }
            }

            public ulong PrivateBytes
            {
                get
                {
                    return (ulong)values[nameof(PrivateBytes)];
                }
            }

            public uint ThreadCount
            {
                get
                {
                    // Unboxed as uint, following the same exact-type rule as the other uint
                    // getters.
                    return (uint)values[nameof(ThreadCount)];
                }
            }

            public ulong Timestamp_Object
            {
                get
                {
                    // The three timestamp getters return stored raw values with no unit
                    // conversion; any time arithmetic is left to the caller.
                    return (ulong)values[nameof(Timestamp_Object)];
                }
            }

            public ulong Timestamp_PerfTime
            {
                get
                {
                    return (ulong)values[nameof(Timestamp_PerfTime)];
                }
            }

            public ulong Timestamp_Sys100NS
            {
                get
                {
                    return (ulong)values[nameof(Timestamp_Sys100NS)];
                }
            }

            public ulong VirtualBytes
            {
                get
                {
                    // Same nameof-keyed lookup, returning the stored ulong unchanged.
                    return (ulong)values[nameof(VirtualBytes)];
                }
            }

            public ulong VirtualBytesPeak
            {
                get
                {
                    return (ulong)values[nameof(VirtualBytesPeak)];
                }
            }

            public ulong WorkingSet
            {
                get
                {
                    // Returned as stored; the getter applies no unit conversion.
                    return (ulong)values[nameof(WorkingSet)];
                }
            }

            public ulong WorkingSetPeak
            {
                get
                {
                    return (ulong)values[nameof(WorkingSetPeak)];
                }
            }

            /// <summary>
            /// Comma-separated property names for a reduced query. The extra space before the last
            /// name disappears wherever entries are trimmed after splitting, as the printer
            /// constructor below does. A split without trimming would leave the entry "
            /// Timestamp_Sys100NS".
            /// </summary>
            public static string FIELDS_ONE_MIN = "IDProcess, PercentProcessorTime, PercentUserTime, PercentPrivilegedTime, VirtualBytes, WorkingSet,  Timestamp_Sys100NS";
            /// <summary>
            /// The printer constructor treats exactly this value, or null, as a request to copy
            /// every property.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// Null rather than an empty string, so the absence of a filter can be detected with a
            /// null check.
            /// </summary>
            public static string NO_WHERE = null;

            #endregion            
        }

        #endregion Win32_PerfRawData_PerfProc_Process

        #region Win32_Printer

        public partial class Win32_Printer_MOW : landetro.NSM.Interfaces.IWMI_MOW
        {
            /// <summary>
            /// Stays null until the values property is first read; the constructor's first
            /// assignment triggers that read.
            /// </summary>
            Dictionary<string, object> _values = null;
            /// <summary>
            /// Creates the dictionary on first access, so every read and write inside the class
            /// goes through here and never sees null. Keys are the WMI property-name strings;
            /// values are whatever the ManagementObject indexer returned, boxed, possibly null.
            /// </summary>
            Dictionary<string, object> values 
            { 
                get 
                {
                    if (_values == null)
                    {
                        _values = new Dictionary<string, object>();
                    }
                    return _values;
                } 
            }

            /// <summary>
            /// Set once by the constructor and never changed afterwards.
            /// </summary>
            string _managementObjectInfo = null;
            /// <summary>
            /// Gives the source object's string form. The constructor keeps no reference to the
            /// ManagementObject itself, so this string is all that remains of it once construction
            /// ends.
            /// </summary>
            public string ManagementObjectInfo
            {
                get
                {
                    return _managementObjectInfo;
                }
            }

            /// <summary>
            /// Copies a chosen subset of the printer's properties out of the ManagementObject. For
            /// example, the fields argument "Name, PortName" stores only the keys "Name" and
            /// "PortName". Caption then throws KeyNotFoundException when read, while Name and
            /// PortName work.
            /// </summary>
            public Win32_Printer_MOW(string fields, ManagementObject managementObject)
            {
                // This runs first, so a null managementObject throws NullReferenceException before
                // anything is parsed or copied.
                _managementObjectInfo = managementObject.ToString();

                // An empty list is the marker for "copy every property"; every check below tests
                // Length == 0 first.
                string[] fieldsList = new string[] { };

                // Only an exact "*" or null reaches the copy-all path. " *" with surrounding
                // spaces fails this comparison, is split and trimmed to ["*"], matches no property
                // name, and leaves the dictionary empty.
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    List<string> fl = new List<string>();
                    // Each comma-separated entry is trimmed. For example, "Name , Shared,PortName"
                    // becomes ["Name", "Shared", "PortName"]. An empty fields string splits to
                    // [""], whose length is 1, so nothing is copied. A trailing comma adds one
                    // empty entry, which matches no name.
                    foreach (var field in fields.Split(','))
                    {
                        fl.Add(field.Trim());
                    }
                    fieldsList = fl.ToArray();
                }

                // Each block below follows this pattern: copy when everything was requested or the
                // exact name appears in the list. Contains compares ordinally and is
                // case-sensitive, so "availability" does not select Availability. Duplicate names
                // in the list do no harm, because the indexer assignment overwrites and each key
                // is stored once. Only listed names are read from the object. This matters for
                // objects from a query that selected a subset, because the ManagementObject
                // indexer throws for a property the object does not carry.
                if (fieldsList.Length == 0 || fieldsList.Contains(Availability_COL))
                {
                    values[Availability_COL] = managementObject[Availability_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(AvailableJobSheets_COL))
                {
                    values[AvailableJobSheets_COL] = managementObject[AvailableJobSheets_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(AveragePagesPerMinute_COL))
                {
                    values[AveragePagesPerMinute_COL] = managementObject[AveragePagesPerMinute_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Capabilities_COL))
                {
                    // The indexer's array is stored as it is; the Capabilities getter later casts
                    // it straight to ushort[].
                    values[Capabilities_COL] = managementObject[Capabilities_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CapabilityDescriptions_COL))
                {
                    // Stored raw, possibly as a string array; joining into one string happens only
                    // in the getter.
                    values[CapabilityDescriptions_COL] = managementObject[CapabilityDescriptions_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Caption_COL))
                {
                    values[Caption_COL] = managementObject[Caption_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CharSetsSupported_COL))
                {
                    values[CharSetsSupported_COL] = managementObject[CharSetsSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Comment_COL))
                {
                    values[Comment_COL] = managementObject[Comment_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ConfigManagerErrorCode_COL))
                {
                    // Stored even when null; the matching getter uses a nullable type, so a null
                    // value reads back as null.
                    values[ConfigManagerErrorCode_COL] = managementObject[ConfigManagerErrorCode_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ConfigManagerUserConfig_COL))
                {
                    values[ConfigManagerUserConfig_COL] = managementObject[ConfigManagerUserConfig_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CreationClassName_COL))
                {
                    values[CreationClassName_COL] = managementObject[CreationClassName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentCapabilities_COL))
                {
                    values[CurrentCapabilities_COL] = managementObject[CurrentCapabilities_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentCharSet_COL))
                {
                    // Read by the CurrentCharSet getter, which casts with a plain string cast.
                    values[CurrentCharSet_COL] = managementObject[CurrentCharSet_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentLanguage_COL))
                {
                    values[CurrentLanguage_COL] = managementObject[CurrentLanguage_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentMimeType_COL))
                {
                    values[CurrentMimeType_COL] = managementObject[CurrentMimeType_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentNaturalLanguage_COL))
                {
                    values[CurrentNaturalLanguage_COL] = managementObject[CurrentNaturalLanguage_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(CurrentPaperType_COL))
                {
                    values[CurrentPaperType_COL] = managementObject[CurrentPaperType_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Default_COL))
                {
                    // The key "Default" comes from a literal constant below, not from nameof.
                    values[Default_COL] = managementObject[Default_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultCapabilities_COL))
                {
                    values[DefaultCapabilities_COL] = managementObject[DefaultCapabilities_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultCopies_COL))
                {
                    values[DefaultCopies_COL] = managementObject[DefaultCopies_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultLanguage_COL))
                {
                    values[DefaultLanguage_COL] = managementObject[DefaultLanguage_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultMimeType_COL))
                {
                    values[DefaultMimeType_COL] = managementObject[DefaultMimeType_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultNumberUp_COL))
                {
                    values[DefaultNumberUp_COL] = managementObject[DefaultNumberUp_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultPaperType_COL))
                {
                    values[DefaultPaperType_COL] = managementObject[DefaultPaperType_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DefaultPriority_COL))
                {
                    values[DefaultPriority_COL] = managementObject[DefaultPriority_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Description_COL))
                {
                    values[Description_COL] = managementObject[Description_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DetectedErrorState_COL))
                {
                    values[DetectedErrorState_COL] = managementObject[DetectedErrorState_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DeviceID_COL))
                {
                    values[DeviceID_COL] = managementObject[DeviceID_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Direct_COL))
                {
                    values[Direct_COL] = managementObject[Direct_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DoCompleteFirst_COL))
                {
                    values[DoCompleteFirst_COL] = managementObject[DoCompleteFirst_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(DriverName_COL))
                {
                    values[DriverName_COL] = managementObject[DriverName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(EnableBIDI_COL))
                {
                    values[EnableBIDI_COL] = managementObject[EnableBIDI_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(EnableDevQueryPrint_COL))
                {
                    values[EnableDevQueryPrint_COL] = managementObject[EnableDevQueryPrint_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ErrorCleared_COL))
                {
                    values[ErrorCleared_COL] = managementObject[ErrorCleared_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ErrorDescription_COL))
                {
                    values[ErrorDescription_COL] = managementObject[ErrorDescription_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ErrorInformation_COL))
                {
                    values[ErrorInformation_COL] = managementObject[ErrorInformation_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ExtendedDetectedErrorState_COL))
                {
                    values[ExtendedDetectedErrorState_COL] = managementObject[ExtendedDetectedErrorState_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ExtendedPrinterStatus_COL))
                {
                    values[ExtendedPrinterStatus_COL] = managementObject[ExtendedPrinterStatus_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Hidden_COL))
                {
                    values[Hidden_COL] = managementObject[Hidden_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(HorizontalResolution_COL))
                {
                    values[HorizontalResolution_COL] = managementObject[HorizontalResolution_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(InstallDate_COL))
                {
                    // Stored exactly as the indexer returns it; no date parsing happens here.
                    values[InstallDate_COL] = managementObject[InstallDate_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(JobCountSinceLastReset_COL))
                {
                    values[JobCountSinceLastReset_COL] = managementObject[JobCountSinceLastReset_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(KeepPrintedJobs_COL))
                {
                    values[KeepPrintedJobs_COL] = managementObject[KeepPrintedJobs_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(LanguagesSupported_COL))
                {
                    values[LanguagesSupported_COL] = managementObject[LanguagesSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(LastErrorCode_COL))
                {
                    values[LastErrorCode_COL] = managementObject[LastErrorCode_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Local_COL))
                {
                    values[Local_COL] = managementObject[Local_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Location_COL))
                {
                    values[Location_COL] = managementObject[Location_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(MarkingTechnology_COL))
                {
                    values[MarkingTechnology_COL] = managementObject[MarkingTechnology_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(MaxCopies_COL))
                {
                    values[MaxCopies_COL] = managementObject[MaxCopies_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(MaxNumberUp_COL))
                {
                    values[MaxNumberUp_COL] = managementObject[MaxNumberUp_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(MaxSizeSupported_COL))
                {
                    values[MaxSizeSupported_COL] = managementObject[MaxSizeSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(MimeTypesSupported_COL))
                {
                    values[MimeTypesSupported_COL] = managementObject[MimeTypesSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Name_COL))
                {
                    // The same "Name" string serves as both the name read from the object and the
                    // dictionary key, like every other key in this constructor.
                    values[Name_COL] = managementObject[Name_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(NaturalLanguagesSupported_COL))
                {
                    values[NaturalLanguagesSupported_COL] = managementObject[NaturalLanguagesSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Network_COL))
                {
                    values[Network_COL] = managementObject[Network_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PaperSizesSupported_COL))
                {
                    values[PaperSizesSupported_COL] = managementObject[PaperSizesSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PaperTypesAvailable_COL))
                {
                    values[PaperTypesAvailable_COL] = managementObject[PaperTypesAvailable_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Parameters_COL))
                {
                    values[Parameters_COL] = managementObject[Parameters_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PNPDeviceID_COL))
                {
                    values[PNPDeviceID_COL] = managementObject[PNPDeviceID_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PortName_COL))
                {
                    values[PortName_COL] = managementObject[PortName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PowerManagementCapabilities_COL))
                {
                    values[PowerManagementCapabilities_COL] = managementObject[PowerManagementCapabilities_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PowerManagementSupported_COL))
                {
                    values[PowerManagementSupported_COL] = managementObject[PowerManagementSupported_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PrinterPaperNames_COL))
                {
                    values[PrinterPaperNames_COL] = managementObject[PrinterPaperNames_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PrinterState_COL))
                {
                    values[PrinterState_COL] = managementObject[PrinterState_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PrinterStatus_COL))
                {
                    values[PrinterStatus_COL] = managementObject[PrinterStatus_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PrintJobDataType_COL))
                {
                    values[PrintJobDataType_COL] = managementObject[PrintJobDataType_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(PrintProcessor_COL))
                {
                    values[PrintProcessor_COL] = managementObject[PrintProcessor_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Priority_COL))
                {
                    values[Priority_COL] = managementObject[Priority_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Published_COL))
                {
                    values[Published_COL] = managementObject[Published_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Queued_COL))
                {
                    values[Queued_COL] = managementObject[Queued_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(RawOnly_COL))
                {
                    values[RawOnly_COL] = managementObject[RawOnly_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(SeparatorFile_COL))
                {
                    values[SeparatorFile_COL] = managementObject[SeparatorFile_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ServerName_COL))
                {
                    values[ServerName_COL] = managementObject[ServerName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Shared_COL))
                {
                    values[Shared_COL] = managementObject[Shared_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(ShareName_COL))
                {
                    values[ShareName_COL] = managementObject[ShareName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(SpoolEnabled_COL))
                {
                    values[SpoolEnabled_COL] = managementObject[SpoolEnabled_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(StartTime_COL))
                {
                    // Stored raw alongside UntilTime below; neither value is converted during
                    // construction.
                    values[StartTime_COL] = managementObject[StartTime_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(Status_COL))
                {
                    values[Status_COL] = managementObject[Status_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(StatusInfo_COL))
                {
                    values[StatusInfo_COL] = managementObject[StatusInfo_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(SystemCreationClassName_COL))
                {
                    values[SystemCreationClassName_COL] = managementObject[SystemCreationClassName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(SystemName_COL))
                {
                    values[SystemName_COL] = managementObject[SystemName_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(TimeOfLastReset_COL))
                {
                    values[TimeOfLastReset_COL] = managementObject[TimeOfLastReset_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(UntilTime_COL))
                {
                    values[UntilTime_COL] = managementObject[UntilTime_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(VerticalResolution_COL))
                {
                    values[VerticalResolution_COL] = managementObject[VerticalResolution_COL];
                }
                if (fieldsList.Length == 0 || fieldsList.Contains(WorkOffline_COL))
                {
                    // Last copy step; after it the dictionary holds at most one entry per constant
                    // in this class and nothing is read from the object again.
                    values[WorkOffline_COL] = managementObject[WorkOffline_COL];
                }
            }

            /// <summary>
            /// nameof makes this constant "Availability", so it is both the WMI property name read
            /// in the constructor and the dictionary key. Renaming the property would change the
            /// name asked of the WMI object as well.
            /// </summary>
            public const string Availability_COL = nameof(Availability);
            public ushort Availability
            {
                get
                {
                    // Unboxing to ushort. A key that was never copied throws KeyNotFoundException
                    // from the dictionary, a stored null throws NullReferenceException, and a
                    // boxed value of any other numeric type throws InvalidCastException.
                    return (ushort)values[Availability_COL];
                }
            }

            public const string AvailableJobSheets_COL = nameof(AvailableJobSheets);
            public string AvailableJobSheets
            {
                get
                {
                    // A reference cast, so a stored null comes back as null rather than throwing.
                    return (string)values[AvailableJobSheets_COL];
                }
            }

            public const string AveragePagesPerMinute_COL = nameof(AveragePagesPerMinute);
            public uint AveragePagesPerMinute
            {
                get
                {
                    // Needs exactly a boxed uint; a stored null or a boxed value of another width
                    // fails the cast.
                    return (uint)values[AveragePagesPerMinute_COL];
                }
            }

            public const string Capabilities_COL = nameof(Capabilities);
            public ushort[] Capabilities
            {
                get
                {
                    // Returns the stored array reference itself, so changing its elements changes
                    // what later reads of this property see. A stored null comes back as null.
                    return (ushort[])values[Capabilities_COL];
                }
            }

            public const string CapabilityDescriptions_COL = nameof(CapabilityDescriptions);
            public string CapabilityDescriptions
            {
                get
                {
                    // A string array is joined with ", "; for example, ["Copies", "Color"] becomes
                    // "Copies, Color", and an empty array becomes "". Anything else goes through a
                    // string cast, so null stays null and a non-string non-array value throws
                    // InvalidCastException.
                    return values[CapabilityDescriptions_COL] is string[] descriptions ? string.Join(", ", descriptions) : (string)values[CapabilityDescriptions_COL];
                }
            }

            public const string Caption_COL = nameof(Caption);
            public string Caption
            {
                get
                {
                    // Same reference-cast behaviour as the other string getters: null passes
                    // through.
                    return (string)values[Caption_COL];
                }
            }

            public const string CharSetsSupported_COL = nameof(CharSetsSupported);
            public string CharSetsSupported
            {
                get
                {
                    // Same join rule as CapabilityDescriptions: ["A", "B"] reads as "A, B", and a
                    // single stored string is returned unchanged.
                    return values[CharSetsSupported_COL] is string[] charSets ? string.Join(", ", charSets) : (string)values[CharSetsSupported_COL];
                }
            }

            public const string Comment_COL = nameof(Comment);
            public string Comment
            {
                get
                {
                    return (string)values[Comment_COL];
                }
            }

            public const string ConfigManagerErrorCode_COL = nameof(ConfigManagerErrorCode);
            public uint? ConfigManagerErrorCode
            {
                get
                {
                    // Unboxing to uint? returns null for a stored null and the number for a boxed
                    // uint. A boxed value of another type still throws InvalidCastException.
                    return (uint?)values[ConfigManagerErrorCode_COL];
                }
            }

            public const string ConfigManagerUserConfig_COL = nameof(ConfigManagerUserConfig);
            public bool ConfigManagerUserConfig
            {
                get
                {
                    // A stored null throws NullReferenceException here; there is no false default.
                    return (bool)values[ConfigManagerUserConfig_COL];
                }
            }

            public const string CreationClassName_COL = nameof(CreationClassName);
            public string CreationClassName
            {
                get
                {
                    return (string)values[CreationClassName_COL];
                }
            }

            public const string CurrentCapabilities_COL = nameof(CurrentCapabilities);
            public ushort[] CurrentCapabilities
            {
                get
                {
                    // Like Capabilities, this hands back the stored array instance, not a copy.
                    return (ushort[])values[CurrentCapabilities_COL];
                }
            }

            public const string CurrentCharSet_COL = nameof(CurrentCharSet);
            public string CurrentCharSet
            {
                get
                {
                    return (string)values[CurrentCharSet_COL];
                }
            }

            public const string CurrentLanguage_COL = nameof(CurrentLanguage);
            public ushort CurrentLanguage
            {
                get
                {
                    // Needs exactly a boxed ushort; the stored number is not mapped to a language
                    // name.
                    return (ushort)values[CurrentLanguage_COL];
                }
            }

            public const string CurrentMimeType_COL = nameof(CurrentMimeType);
            public string CurrentMimeType
            {
                get
                {
                    return (string)values[CurrentMimeType_COL];
                }
            }

            public const string CurrentNaturalLanguage_COL = nameof(CurrentNaturalLanguage);
            public string CurrentNaturalLanguage
            {
                get
                {
                    // Last getter in this class; it follows the same string-cast rule, with null
                    // passing through.
                    return (string)values[CurrentNaturalLanguage_COL];
                }
            }
            /// <summary>
            /// Unlike the keys above, these are written as literals rather than nameof, so renaming
            /// a property would leave them unchanged. Each string is still used twice by the
            /// constructor, as the name read from the object and as the dictionary key.
            /// </summary>
            public const string CurrentPaperType_COL = "CurrentPaperType";
            public const string Default_COL = "Default";
            public const string DefaultCapabilities_COL = "DefaultCapabilities";
            public const string DefaultCopies_COL = "DefaultCopies";
            public const string DefaultLanguage_COL = "DefaultLanguage";
            public const string DefaultMimeType_COL = "DefaultMimeType";
            public const string DefaultNumberUp_COL = "DefaultNumberUp";
            public const string DefaultPaperType_COL = "DefaultPaperType";
            public const string DefaultPriority_COL = "DefaultPriority";
            public const string Description_COL = "Description";
            public const string DetectedErrorState_COL = "DetectedErrorState";
            public const string DeviceID_COL = "DeviceID";
            public const string Direct_COL = "Direct";
            public const string DoCompleteFirst_COL = "DoCompleteFirst";
            public const string DriverName_COL = "DriverName";
            public const string EnableBIDI_COL = "EnableBIDI";
            public const string EnableDevQueryPrint_COL = "EnableDevQueryPrint";
            public const string ErrorCleared_COL = "ErrorCleared";
            public const string ErrorDescription_COL = "ErrorDescription";
            public const string ErrorInformation_COL = "ErrorInformation";
            public const string ExtendedDetectedErrorState_COL = "ExtendedDetectedErrorState";
            public const string ExtendedPrinterStatus_COL = "ExtendedPrinterStatus";
            public const string Hidden_COL = "Hidden";
            public const string HorizontalResolution_COL = "HorizontalResolution";
            public const string InstallDate_COL = "InstallDate";
            public const string JobCountSinceLastReset_COL = "JobCountSinceLastReset";
            public const string KeepPrintedJobs_COL = "KeepPrintedJobs";
            public const string LanguagesSupported_COL = "LanguagesSupported";
            public const string LastErrorCode_COL = "LastErrorCode";
            public const string Local_COL = "Local";
            public const string Location_COL = "Location";
            public const string MarkingTechnology_COL = "MarkingTechnology";
            public const string MaxCopies_COL = "MaxCopies";
            public const string MaxNumberUp_COL = "MaxNumberUp";
            public const string MaxSizeSupported_COL = "MaxSizeSupported";
            public const string MimeTypesSupported_COL = "MimeTypesSupported";
            /// <summary>
            /// Used by the constructor's Name copy step; the value "Name" must match the WMI
            /// property exactly, because the list check is case-sensitive.
            /// </summary>
            public const string Name_COL = "Name";
            public const string NaturalLanguagesSupported_COL = "NaturalLanguagesSupported";
            public const string Network_COL = "Network";
            public const string PaperSizesSupported_COL = "PaperSizesSupported";
            public const string PaperTypesAvailable_COL = "PaperTypesAvailable";
            public const string Parameters_COL = "Parameters";
            public const string PNPDeviceID_COL = "PNPDeviceID";
            public const string PortName_COL = "PortName";
            public const string PowerManagementCapabilities_COL = "PowerManagementCapabilities";
            public const string PowerManagementSupported_COL = "PowerManagementSupported";
            public const string PrinterPaperNames_COL = "PrinterPaperNames";
            public const string PrinterState_COL = "PrinterState";
            public const string PrinterStatus_COL = "PrinterStatus";
            public const string PrintJobDataType_COL = "PrintJobDataType";
            public const string PrintProcessor_COL = "PrintProcessor";
            public const string Priority_COL = "Priority";
            public const string Published_COL = "Published";
            public const string Queued_COL = "Queued";
            public const string RawOnly_COL = "RawOnly";
            public const string SeparatorFile_COL = "SeparatorFile";
            public const string ServerName_COL = "ServerName";
            public const string Shared_COL = "Shared";
            public const string ShareName_COL = "ShareName";
            public const string SpoolEnabled_COL = "SpoolEnabled";
            public const string StartTime_COL = "StartTime";
            public const string Status_COL = "Status";
            public const string StatusInfo_COL = "StatusInfo";
            public const string SystemCreationClassName_COL = "SystemCreationClassName";
            public const string SystemName_COL = "SystemName";
            public const string TimeOfLastReset_COL = "TimeOfLastReset";
            public const string UntilTime_COL = "UntilTime";
            public const string VerticalResolution_COL = "VerticalResolution";
            /// <summary>
            /// Key for the constructor's final copy step.
            /// </summary>
            public const string WorkOffline_COL = "WorkOffline";
        }

        #endregion
        #endregion WQL Classes
    }
}
