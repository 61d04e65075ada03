/*
 * Wraps single WMI result objects for the Win32_DiskDrive and Win32_Service classes as typed,
 * read-only snapshots. Each wrapper's constructor takes a comma-separated field list and a
 * ManagementObject. It copies the requested properties into a private dictionary keyed by the
 * *_COL constants and keeps the object's ToString text, and no member reads the ManagementObject
 * afterwards. The typed properties then cast values out of that dictionary, so callers must read
 * only columns they asked for, or pass null or "*" to copy every column. The disk wrapper also
 * exposes static strings for a short field list, the all-fields list, a null where value and its
 * WMI class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        /// <summary>
        ///  cimv2/Win32_DiskDrive
        /// </summary>
        public class Win32_DiskDrive_MOW : landetro.NSM.Interfaces.IWMI_MOW
        {
            // All column name strings set to constants to support audit-ability of field usages.
            public const string BytesPerSector_COL = "BytesPerSector";
            /// <summary>
            /// Each constant is used twice in the constructor: as the WMI property name passed to
            /// the managementObject indexer, and as the name tested against the caller's field list
            /// with a case-sensitive Contains. Any spelling or casing change here must therefore
            /// match the WMI property and the field lists callers pass.
            /// </summary>
            public const string Capabilities_COL = "Capabilities";
            public const string CapabilityDescriptions_COL = "CapabilityDescriptions";
            public const string Caption_COL = "Caption";
            public const string CompressionMethod_COL = "CompressionMethod";
            public const string ConfigManagerErrorCode_COL = "ConfigManagerErrorCode";
            public const string ConfigManagerUserConfig_COL = "ConfigManagerUserConfig";
            public const string CreationClassName_COL = "CreationClassName";
            public const string DefaultBlockSize_COL = "DefaultBlockSize";
            public const string Description_COL = "Description";
            public const string DeviceID_COL = "DeviceID";
            public const string ErrorCleared_COL = "ErrorCleared";
            public const string ErrorDescription_COL = "ErrorDescription";
            public const string ErrorMethodology_COL = "ErrorMethodology";
            public const string FirmwareRevision_COL = "FirmwareRevision";
            public const string Index_COL = "Index";
            public const string InstallDate_COL = "InstallDate";
            public const string InterfaceType_COL = "InterfaceType";
            public const string LastErrorCode_COL = "LastErrorCode";
            public const string Manufacturer_COL = "Manufacturer";
            public const string MaxBlockSize_COL = "MaxBlockSize";
            public const string MaxMediaSize_COL = "MaxMediaSize";
            public const string MediaLoaded_COL = "MediaLoaded";
            public const string MediaType_COL = "MediaType";
            public const string MinBlockSize_COL = "MinBlockSize";
            public const string Model_COL = "Model";
            public const string Name_COL = "Name";
            public const string NeedsCleaning_COL = "NeedsCleaning";
            public const string NumberOfMediaSupported_COL = "NumberOfMediaSupported";
            public const string Partitions_COL = "Partitions";
            public const string PNPDeviceID_COL = "PNPDeviceID";
            public const string PowerManagementCapabilities_COL = "PowerManagementCapabilities";
            public const string PowerManagementSupported_COL = "PowerManagementSupported";
            public const string SCSIBus_COL = "SCSIBus";
            public const string SCSILogicalUnit_COL = "SCSILogicalUnit";
            public const string SCSIPort_COL = "SCSIPort";
            public const string SCSITargetId_COL = "SCSITargetId";
            public const string SectorsPerTrack_COL = "SectorsPerTrack";
            public const string SerialNumber_COL = "SerialNumber";
            public const string Signature_COL = "Signature";
            public const string Size_COL = "Size";
            public const string Status_COL = "Status";
            public const string StatusInfo_COL = "StatusInfo";
            public const string SystemCreationClassName_COL = "SystemCreationClassName";
            public const string SystemName_COL = "SystemName";
            public const string TotalCylinders_COL = "TotalCylinders";
            public const string TotalHeads_COL = "TotalHeads";
            public const string TotalSectors_COL = "TotalSectors";
            public const string TotalTracks_COL = "TotalTracks";
            public const string TracksPerCylinder_COL = "TracksPerCylinder";

            /// <summary>
            /// Creates the backing dictionary on first use, so _values stays null until the
            /// constructor stores its first column or a getter first reads. If the field list
            /// matched no column, the first getter call creates an empty dictionary and its lookup
            /// then fails.
            /// </summary>
            private System.Collections.Generic.Dictionary<string, object> values { get { if (_values == null) { _values = new System.Collections.Generic.Dictionary<string, object>(); } return _values; } }
            /// <summary>
            /// Text captured from managementObject.ToString() at construction, kept so callers can
            /// identify the source object after the wrapper has dropped its reference to it.
            /// </summary>
            public string ManagementObjectInfo { get { return _managementObjectInfo; } }

            /// <summary>
            /// Column name to raw value as returned by the ManagementObject indexer; it holds only
            /// the columns selected in the constructor, and a stored value may itself be null.
            /// </summary>
            private System.Collections.Generic.Dictionary<string, object> _values = null;
            /// <summary>
            /// Set once in the constructor and never changed afterwards.
            /// </summary>
            private string _managementObjectInfo = null;
			
            /// <summary>
            /// fields is either null, "*" (any case), or a comma-separated list such as
            /// FIELDS_ONE_MIN. Every selected column is copied immediately, so the returned object
            /// no longer depends on managementObject. managementObject must not be null, because
            /// its ToString is called first.
            /// </summary>
            public Win32_DiskDrive_MOW(string fields, System.Management.ManagementObject managementObject)
            {
                // Runs before any column is copied, so the description is recorded even when the
                // field list selects nothing.
                _managementObjectInfo = managementObject.ToString();
                // An empty array stands for "copy every column" in every test below, which is how
                // null and "*" end up meaning all fields.
                string[] fieldsArray = new string[0];
                // The "*" test ignores case and does not trim, so " * " is treated as a list: it
                // yields the single name "*", which matches no constant, and no column is copied.
                // An empty string "" likewise splits into one empty name and selects nothing.
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    System.Collections.Generic.List<string> work = new System.Collections.Generic.List<string>();
                    // Example: "DeviceID ,Name, Status" splits into "DeviceID ", "Name" and "
                    // Status", which the Trim below turns into DeviceID, Name and Status, the
                    // exact constant spellings.
                    foreach (string fi in fields.Split(','))
                    {
                        // Only outer spaces are removed; names are kept in their given case, so
                        // "deviceid" later fails the Contains test and is silently skipped, as is
                        // any name that is not a column of this class.
                        work.Add(fi.Trim());
                    }
                    // Duplicate names are kept but harmless, because Contains only checks for
                    // presence and each column is written once below.
                    fieldsArray = work.ToArray();
                }
 
                // Every block repeats the same rule: copy the column when all fields were
                // requested or when the name appears in the list. With fields "Name, Size" only
                // the Name and Size blocks run and the dictionary ends with two entries.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(BytesPerSector_COL))
                {
                    // The value is stored as the ManagementObject indexer returns it, boxed and
                    // unconverted; type conversion happens only in the property getters.
                    values[BytesPerSector_COL] = managementObject[BytesPerSector_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Capabilities_COL))
                {
                    values[Capabilities_COL] = managementObject[Capabilities_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(CapabilityDescriptions_COL))
                {
                    values[CapabilityDescriptions_COL] = managementObject[CapabilityDescriptions_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Caption_COL))
                {
                    values[Caption_COL] = managementObject[Caption_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(CompressionMethod_COL))
                {
                    values[CompressionMethod_COL] = managementObject[CompressionMethod_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ConfigManagerErrorCode_COL))
                {
                    values[ConfigManagerErrorCode_COL] = managementObject[ConfigManagerErrorCode_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ConfigManagerUserConfig_COL))
                {
                    values[ConfigManagerUserConfig_COL] = managementObject[ConfigManagerUserConfig_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(CreationClassName_COL))
                {
                    values[CreationClassName_COL] = managementObject[CreationClassName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(DefaultBlockSize_COL))
                {
                    values[DefaultBlockSize_COL] = managementObject[DefaultBlockSize_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Description_COL))
                {
                    values[Description_COL] = managementObject[Description_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(DeviceID_COL))
                {
                    values[DeviceID_COL] = managementObject[DeviceID_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ErrorCleared_COL))
                {
                    values[ErrorCleared_COL] = managementObject[ErrorCleared_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ErrorDescription_COL))
                {
                    values[ErrorDescription_COL] = managementObject[ErrorDescription_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ErrorMethodology_COL))
                {
                    values[ErrorMethodology_COL] = managementObject[ErrorMethodology_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(FirmwareRevision_COL))
                {
                    values[FirmwareRevision_COL] = managementObject[FirmwareRevision_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Index_COL))
                {
                    values[Index_COL] = managementObject[Index_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallDate_COL))
                {
                    values[InstallDate_COL] = managementObject[InstallDate_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(InterfaceType_COL))
                {
                    values[InterfaceType_COL] = managementObject[InterfaceType_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(LastErrorCode_COL))
                {
                    values[LastErrorCode_COL] = managementObject[LastErrorCode_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Manufacturer_COL))
                {
                    values[Manufacturer_COL] = managementObject[Manufacturer_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(MaxBlockSize_COL))
                {
                    values[MaxBlockSize_COL] = managementObject[MaxBlockSize_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(MaxMediaSize_COL))
                {
                    values[MaxMediaSize_COL] = managementObject[MaxMediaSize_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(MediaLoaded_COL))
                {
                    values[MediaLoaded_COL] = managementObject[MediaLoaded_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(MediaType_COL))
                {
                    values[MediaType_COL] = managementObject[MediaType_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(MinBlockSize_COL))
                {
                    values[MinBlockSize_COL] = managementObject[MinBlockSize_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Model_COL))
                {
                    values[Model_COL] = managementObject[Model_COL];
                }
                // Name is copied like any other column; it is not required, so a list without it
                // leaves the Name getter unusable.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Name_COL))
                {
                    values[Name_COL] = managementObject[Name_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(NeedsCleaning_COL))
                {
                    values[NeedsCleaning_COL] = managementObject[NeedsCleaning_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(NumberOfMediaSupported_COL))
                {
                    values[NumberOfMediaSupported_COL] = managementObject[NumberOfMediaSupported_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Partitions_COL))
                {
                    values[Partitions_COL] = managementObject[Partitions_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(PNPDeviceID_COL))
                {
                    values[PNPDeviceID_COL] = managementObject[PNPDeviceID_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(PowerManagementCapabilities_COL))
                {
                    values[PowerManagementCapabilities_COL] = managementObject[PowerManagementCapabilities_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(PowerManagementSupported_COL))
                {
                    values[PowerManagementSupported_COL] = managementObject[PowerManagementSupported_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SCSIBus_COL))
                {
                    values[SCSIBus_COL] = managementObject[SCSIBus_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SCSILogicalUnit_COL))
                {
                    values[SCSILogicalUnit_COL] = managementObject[SCSILogicalUnit_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SCSIPort_COL))
                {
                    values[SCSIPort_COL] = managementObject[SCSIPort_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SCSITargetId_COL))
                {
                    values[SCSITargetId_COL] = managementObject[SCSITargetId_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SectorsPerTrack_COL))
                {
                    values[SectorsPerTrack_COL] = managementObject[SectorsPerTrack_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SerialNumber_COL))
                {
                    values[SerialNumber_COL] = managementObject[SerialNumber_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Signature_COL))
                {
                    values[Signature_COL] = managementObject[Signature_COL];
                }
                // For a narrowed list such as FIELDS_ONE_MIN, Size is not copied, so reading the
                // Size property later throws KeyNotFoundException.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Size_COL))
                {
                    values[Size_COL] = managementObject[Size_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Status_COL))
                {
                    values[Status_COL] = managementObject[Status_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(StatusInfo_COL))
                {
                    values[StatusInfo_COL] = managementObject[StatusInfo_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SystemCreationClassName_COL))
                {
                    values[SystemCreationClassName_COL] = managementObject[SystemCreationClassName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SystemName_COL))
                {
                    values[SystemName_COL] = managementObject[SystemName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TotalCylinders_COL))
                {
                    values[TotalCylinders_COL] = managementObject[TotalCylinders_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TotalHeads_COL))
                {
                    values[TotalHeads_COL] = managementObject[TotalHeads_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TotalSectors_COL))
                {
                    values[TotalSectors_COL] = managementObject[TotalSectors_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TotalTracks_COL))
                {
                    values[TotalTracks_COL] = managementObject[TotalTracks_COL];
                }
                // The blocks follow the constant order, and the dictionary ends with one entry per
                // selected column, 50 when all fields were requested.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TracksPerCylinder_COL))
                {
                    values[TracksPerCylinder_COL] = managementObject[TracksPerCylinder_COL];
                }
            }

            /// <summary>
            /// Each getter unboxes from the dictionary without checking. A column that was not
            /// selected throws KeyNotFoundException. For non-nullable value types like this one, a
            /// stored null throws NullReferenceException, and a boxed value of another type throws
            /// InvalidCastException, because unboxing needs the exact type.
            /// </summary>
            public UInt32 BytesPerSector { get { return (UInt32) values[BytesPerSector_COL]; } }
            /// <summary>
            /// Array columns are returned as the stored array object itself, and a null stored
            /// value comes back as null rather than as an empty array.
            /// </summary>
            public UInt16[] Capabilities { get { return (UInt16[]) values[Capabilities_COL]; } }
            /// <summary>
            /// This is the one getter that reshapes its value: a string array such as {"Random
            /// Access", "Supports Writing"} becomes "Random Access, Supports Writing". A null array
            /// gives null, and an empty array gives an empty string.
            /// </summary>
            public string CapabilityDescriptions { get { string[] descriptions = (string[]) values[CapabilityDescriptions_COL]; return descriptions == null ? null : String.Join(", ", descriptions); } }
            public string Caption { get { return (String) values[Caption_COL]; } }
            public string CompressionMethod { get { return (String) values[CompressionMethod_COL]; } }
            /// <summary>
            /// The nullable cast lets a column that WMI returned as null read back as null, instead
            /// of failing as the non-nullable getters do. It still requires the column to have been
            /// selected.
            /// </summary>
            public UInt32? ConfigManagerErrorCode { get { return (UInt32?) values[ConfigManagerErrorCode_COL]; } }
            /// <summary>
            /// Unlike the nullable getters, this one cannot represent a missing value, so it is
            /// only usable when the column was selected and WMI supplied a value.
            /// </summary>
            public bool ConfigManagerUserConfig { get { return (Boolean) values[ConfigManagerUserConfig_COL]; } }
            public string CreationClassName { get { return (String) values[CreationClassName_COL]; } }
            public UInt64 DefaultBlockSize { get { return (UInt64) values[DefaultBlockSize_COL]; } }
            public string Description { get { return (String) values[Description_COL]; } }
            public string DeviceID { get { return (String) values[DeviceID_COL]; } }
            /// <summary>
            /// A stored null comes back as null here; a stored boolean comes back as that value.
            /// </summary>
            public bool? ErrorCleared { get { return (Boolean?) values[ErrorCleared_COL]; } }
            public string ErrorDescription { get { return (String) values[ErrorDescription_COL]; } }
            public string ErrorMethodology { get { return (String) values[ErrorMethodology_COL]; } }
            public string FirmwareRevision { get { return (String) values[FirmwareRevision_COL]; } }
            public UInt32 Index { get { return (UInt32) values[Index_COL]; } }
            /// <summary>
            /// The raw stored value, which may be null, is passed unchanged to DmtfToDateTime, and
            /// that method decides the resulting DateTime; no cast is done here.
            /// </summary>
            public DateTime InstallDate { get { return DmtfToDateTime(values[InstallDate_COL]); } }
            public string InterfaceType { get { return (String) values[InterfaceType_COL]; } }
            public UInt32? LastErrorCode { get { return (UInt32?) values[LastErrorCode_COL]; } }
            public string Manufacturer { get { return (String) values[Manufacturer_COL]; } }
            public UInt64 MaxBlockSize { get { return (UInt64) values[MaxBlockSize_COL]; } }
            public UInt64 MaxMediaSize { get { return (UInt64) values[MaxMediaSize_COL]; } }
            public bool MediaLoaded { get { return (Boolean) values[MediaLoaded_COL]; } }
            public string MediaType { get { return (String) values[MediaType_COL]; } }
            public UInt64 MinBlockSize { get { return (UInt64) values[MinBlockSize_COL]; } }
            public string Model { get { return (String) values[Model_COL]; } }
            public string Name { get { return (String) values[Name_COL]; } }
            public bool NeedsCleaning { get { return (Boolean) values[NeedsCleaning_COL]; } }
            public UInt32 NumberOfMediaSupported { get { return (UInt32) values[NumberOfMediaSupported_COL]; } }
            public UInt32 Partitions { get { return (UInt32) values[Partitions_COL]; } }
            public string PNPDeviceID { get { return (String) values[PNPDeviceID_COL]; } }
            public UInt16[] PowerManagementCapabilities { get { return (UInt16[]) values[PowerManagementCapabilities_COL]; } }
            public bool PowerManagementSupported { get { return (Boolean) values[PowerManagementSupported_COL]; } }
            public UInt32 SCSIBus { get { return (UInt32) values[SCSIBus_COL]; } }
            public UInt16 SCSILogicalUnit { get { return (UInt16) values[SCSILogicalUnit_COL]; } }
            public UInt16 SCSIPort { get { return (UInt16) values[SCSIPort_COL]; } }
            public UInt16 SCSITargetId { get { return (UInt16) values[SCSITargetId_COL]; } }
            public UInt32 SectorsPerTrack { get { return (UInt32) values[SectorsPerTrack_COL]; } }
            public string SerialNumber { get { return (String) values[SerialNumber_COL]; } }
            public UInt32 Signature { get { return (UInt32) values[Signature_COL]; } }
            /// <summary>
            /// Returned as the unboxed unsigned 64-bit value with no unit conversion, so it keeps
            /// whatever unit WMI reported.
            /// </summary>
            public UInt64 Size { get { return (UInt64) values[Size_COL]; } }
            public string Status { get { return (String) values[Status_COL]; } }
            public UInt16 StatusInfo { get { return (UInt16) values[StatusInfo_COL]; } }
            public string SystemCreationClassName { get { return (String) values[SystemCreationClassName_COL]; } }
            public string SystemName { get { return (String) values[SystemName_COL]; } }
            public UInt64 TotalCylinders { get { return (UInt64) values[TotalCylinders_COL]; } }
            public UInt32 TotalHeads { get { return (UInt32) values[TotalHeads_COL]; } }
            public UInt64 TotalSectors { get { return (UInt64) values[TotalSectors_COL]; } }
            public UInt64 TotalTracks { get { return (UInt64) values[TotalTracks_COL]; } }
            /// <summary>
            /// Like every non-nullable getter, this reads only what the constructor stored; nothing
            /// is fetched from WMI on demand.
            /// </summary>
            public UInt32 TracksPerCylinder { get { return (UInt32) values[TracksPerCylinder_COL]; } }

            // Commonly used fields.
            public static string FIELDS_ONE_MIN = "DeviceID ,Name, Status";
            // All fields - * is allowed
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// These static strings are plain mutable fields rather than constants. FIELDS_ONE_MIN
            /// becomes DeviceID, Name and Status once trimmed by the constructor, FIELDS_ALL equals
            /// the "*" the constructor checks for, and NO_WHERE holds null.
            /// </summary>
            public static string NO_WHERE = null;
            /// <summary>
            /// Holds the WMI class name matching the properties this wrapper reads.
            /// </summary>
            public static string WMI_TABLE = "Win32_DiskDrive";
        }

        /// <summary>
        ///  cimv2/Win32_Service
        /// </summary>
        public partial class Win32_Service_MOW : landetro.NSM.Interfaces.IWMI_MOW
        {
            // All column name strings set to constants to support audit-ability of field usages.
            public const string AcceptStop_COL = "AcceptStop";
            /// <summary>
            /// Same role as in the disk wrapper: the name used both to read the WMI property and to
            /// match entries in the caller's field list, case-sensitively.
            /// </summary>
            public const string Caption_COL = "Caption";
            public const string CheckPoint_COL = "CheckPoint";
            public const string CreationClassName_COL = "CreationClassName";
            public const string Description_COL = "Description";
            public const string DesktopInteract_COL = "DesktopInteract";
            public const string DisplayName_COL = "DisplayName";
            public const string ErrorControl_COL = "ErrorControl";
            public const string ExitCode_COL = "ExitCode";
            public const string InstallDate_COL = "InstallDate";
            public const string Name_COL = "Name";
            public const string PathName_COL = "PathName";
            public const string ProcessId_COL = "ProcessId";
            public const string ServiceSpecificExitCode_COL = "ServiceSpecificExitCode";
            public const string ServiceType_COL = "ServiceType";
            public const string Started_COL = "Started";
            public const string StartMode_COL = "StartMode";
            public const string StartName_COL = "StartName";
            public const string State_COL = "State";
            public const string Status_COL = "Status";
            public const string SystemCreationClassName_COL = "SystemCreationClassName";
            public const string SystemName_COL = "SystemName";
            public const string TagId_COL = "TagId";
            public const string WaitHint_COL = "WaitHint";

            /// <summary>
            /// Same lazy pattern as the disk wrapper: this instance's dictionary appears on first
            /// write or first read and holds only selected columns.
            /// </summary>
            private System.Collections.Generic.Dictionary<string, object> values { get { if (_values == null) { _values = new System.Collections.Generic.Dictionary<string, object>(); } return _values; } }
            /// <summary>
            /// Holds the source object's ToString text, recorded before any column is copied.
            /// </summary>
            public string ManagementObjectInfo { get { return _managementObjectInfo; } }

            private System.Collections.Generic.Dictionary<string, object> _values = null;
            private string _managementObjectInfo = null;
			
            /// <summary>
            /// Same contract as the disk wrapper: null or "*" copies all 24 columns, any other
            /// value is a comma-separated list of exact column names, and managementObject must be
            /// non-null.
            /// </summary>
            public Win32_Service_MOW(string fields, System.Management.ManagementObject managementObject)
            {
                // Captured first, so even a field list that selects nothing still leaves a usable
                // ManagementObjectInfo.
                _managementObjectInfo = managementObject.ToString();
                string[] fieldsArray = new string[0];
                // A list such as " * " or "" is not the wildcard; it yields names that match no
                // column and leaves the dictionary empty.
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    System.Collections.Generic.List<string> work = new System.Collections.Generic.List<string>();
                    foreach (string fi in fields.Split(','))
                    {
                        // Trim keeps lists written with spaces after commas, such as "Name,
                        // State", matching the constants; the case of each name is left as given.
                        work.Add(fi.Trim());
                    }
                    fieldsArray = work.ToArray();
                }
 
                // Every block uses the same select-or-all test. For fields "Name, State,
                // ProcessId" only those three blocks run and the getters for all other columns
                // throw KeyNotFoundException.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(AcceptStop_COL))
                {
                    values[AcceptStop_COL] = managementObject[AcceptStop_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Caption_COL))
                {
                    values[Caption_COL] = managementObject[Caption_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(CheckPoint_COL))
                {
                    values[CheckPoint_COL] = managementObject[CheckPoint_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(CreationClassName_COL))
                {
                    values[CreationClassName_COL] = managementObject[CreationClassName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Description_COL))
                {
                    values[Description_COL] = managementObject[Description_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(DesktopInteract_COL))
                {
                    values[DesktopInteract_COL] = managementObject[DesktopInteract_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(DisplayName_COL))
                {
                    values[DisplayName_COL] = managementObject[DisplayName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ErrorControl_COL))
                {
                    values[ErrorControl_COL] = managementObject[ErrorControl_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ExitCode_COL))
                {
                    values[ExitCode_COL] = managementObject[ExitCode_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallDate_COL))
                {
                    values[InstallDate_COL] = managementObject[InstallDate_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Name_COL))
                {
                    values[Name_COL] = managementObject[Name_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(PathName_COL))
                {
                    values[PathName_COL] = managementObject[PathName_COL];
                }
                // ProcessId is stored boxed as returned, so the getter below depends on the exact
                // boxed type and on the value not being null.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ProcessId_COL))
                {
                    values[ProcessId_COL] = managementObject[ProcessId_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ServiceSpecificExitCode_COL))
                {
                    values[ServiceSpecificExitCode_COL] = managementObject[ServiceSpecificExitCode_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(ServiceType_COL))
                {
                    values[ServiceType_COL] = managementObject[ServiceType_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Started_COL))
                {
                    values[Started_COL] = managementObject[Started_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(StartMode_COL))
                {
                    values[StartMode_COL] = managementObject[StartMode_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(StartName_COL))
                {
                    values[StartName_COL] = managementObject[StartName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(State_COL))
                {
                    values[State_COL] = managementObject[State_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(Status_COL))
                {
                    values[Status_COL] = managementObject[Status_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SystemCreationClassName_COL))
                {
                    values[SystemCreationClassName_COL] = managementObject[SystemCreationClassName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(SystemName_COL))
                {
                    values[SystemName_COL] = managementObject[SystemName_COL];
                }
                if (fieldsArray.Length == 0 || fieldsArray.Contains(TagId_COL))
                {
                    values[TagId_COL] = managementObject[TagId_COL];
                }
                // Last of the copy blocks; after it the constructor holds no reference to
                // managementObject.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WaitHint_COL))
                {
                    values[WaitHint_COL] = managementObject[WaitHint_COL];
                }
            }

            /// <summary>
            /// The getters below read only the dictionary filled by the constructor; calling one
            /// for an unselected column throws KeyNotFoundException, and the bool and UInt32
            /// getters cannot return null.
            /// </summary>
            public bool AcceptStop { get { return (Boolean) values[AcceptStop_COL]; } }
            public string Caption { get { return (String) values[Caption_COL]; } }
            public UInt32 CheckPoint { get { return (UInt32) values[CheckPoint_COL]; } }
            public string CreationClassName { get { return (String) values[CreationClassName_COL]; } }
            public string Description { get { return (String) values[Description_COL]; } }
            public bool DesktopInteract { get { return (Boolean) values[DesktopInteract_COL]; } }
            public string DisplayName { get { return (String) values[DisplayName_COL]; } }
            /// <summary>
            /// ErrorControl is read as a string, so the stored value must be a string or null; a
            /// null comes back as null.
            /// </summary>
            public string ErrorControl { get { return (String) values[ErrorControl_COL]; } }
            public UInt32 ExitCode { get { return (UInt32) values[ExitCode_COL]; } }
            /// <summary>
            /// The raw stored value, possibly null, is handed to DmtfToDateTime unchanged, as in
            /// the disk wrapper.
            /// </summary>
            public DateTime InstallDate { get { return DmtfToDateTime(values[InstallDate_COL]); } }
            public string Name { get { return (String) values[Name_COL]; } }
            public string PathName { get { return (String) values[PathName_COL]; } }
            /// <summary>
            /// Unboxing needs the stored value to be exactly UInt32; a null stored value throws
            /// NullReferenceException here instead of returning a default.
            /// </summary>
            public UInt32 ProcessId { get { return (UInt32) values[ProcessId_COL]; } }
            public UInt32 ServiceSpecificExitCode { get { return (UInt32) values[ServiceSpecificExitCode_COL]; } }
            public string ServiceType { get { return (String) values[ServiceType_COL]; } }
            /// <summary>
            /// Like AcceptStop and DesktopInteract, this has no null form, so a null stored value
            /// throws NullReferenceException.
            /// </summary>
            public bool Started { get { return (Boolean) values[Started_COL]; } }
            public string StartMode { get { return (String) values[StartMode_COL]; } }
            public string StartName { get { return (String) values[StartName_COL]; } }
            /// <summary>
            /// String getters such as this one return null when the selected column held null, so
            /// callers comparing State should handle null.
            /// </summary>
            public string State { get { return (String) values[State_COL]; } }
            public string Status { get { return (String) values[Status_COL]; } }
            public string SystemCreationClassName { get { return (String) values[SystemCreationClassName_COL]; } }
            public string SystemName { get { return (String) values[SystemName_COL]; } }
            public UInt32 TagId { get { return (UInt32) values[TagId_COL]; } }
            /// <summary>
            /// Last typed accessor; like CheckPoint, it unboxes the stored value as UInt32 with no
            /// range or null handling.
            /// </summary>
            public UInt32 WaitHint { get { return (UInt32) values[WaitHint_COL]; } }
        }
    }
}
