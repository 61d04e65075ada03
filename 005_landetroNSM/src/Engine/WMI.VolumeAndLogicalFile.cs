/*
 * Turns WMI management objects for volumes (Win32_Volume) and logical files (CIM_LogicalFile) into
 * typed, read-only snapshots. Each wrapper's constructor takes a comma-separated field list and a
 * ManagementObject. It records the object's text form for debugging and copies each selected
 * property once into a dictionary keyed by property name. The typed getters then read only from
 * that dictionary and cast or convert each boxed value. DMTF date strings go through the shared
 * DmtfToDateTime helper. Which getters can be called is decided entirely by the field list given
 * at construction.
 */
namespace landetro.NSM.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data.Odbc;
    #region using logger
    #endregion
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Security.Permissions;
    using landetro.NSM.Interfaces;

    public partial class WMI
    {
        /// <summary>
        /// Converts a raw WMI date value, as held in a wrapper's values dictionary, into a
        /// DateTime, and every date getter in both wrappers goes through here. A null value comes
        /// back as DateTime.MinValue instead of throwing, so callers see MinValue for a date
        /// property that holds no value.
        /// </summary>
        private static DateTime DmtfToDateTime(object value)
        {
            // Checking for null before the cast keeps an empty date property away from the DMTF
            // parser, and DateTime.MinValue becomes the value callers compare against for a
            // missing date.
            if (value == null) return DateTime.MinValue;
            // The stored object must be a boxed string in DMTF datetime form
            // (yyyymmddHHMMSS.mmmmmmsUUU); any other boxed type fails the cast with
            // InvalidCastException before parsing starts.
            return ManagementDateTimeConverter.ToDateTime((string)value);
        }

        #region WMIInterfaces

        /// <summary>
        /// WMI Interface for Win32_Volume.
        /// </summary>
        public class Win32_Volume_MOW : IWMI_MOW
        {
            /// fields in WMI to be used as of now
            public const string Automount_COL = "Automount";
            /// <summary>
            /// Each *_COL string is used three ways: as the WMI property name read from the
            /// ManagementObject, as the key for its value in the values dictionary, and as the name
            /// matched case-sensitively against the caller's field list. Renaming one therefore
            /// changes what callers must pass in fields.
            /// </summary>
            public const string Availability_COL = "Availability";
            public const string BlockSize_COL = "BlockSize";
            public const string Capacity_COL = "Capacity";
            public const string Caption_COL = "Caption";
            public const string Compressed_COL = "Compressed";
            public const string ConfigManagerErrorCode_COL = "ConfigManagerErrorCode";
            public const string ConfigManagerUserConfig_COL = "ConfigManagerUserConfig";
            public const string CreationClassName_COL = "CreationClassName";
            public const string Description_COL = "Description";
            public const string DeviceID_COL = "DeviceID";
            public const string DirtyBitSet_COL = "DirtyBitSet";
            public const string DriveLetter_COL = "DriveLetter";
            public const string DriveType_COL = "DriveType";
            public const string ErrorCleared_COL = "ErrorCleared";
            public const string ErrorDescription_COL = "ErrorDescription";
            public const string ErrorMethodology_COL = "ErrorMethodology";
            public const string FileSystem_COL = "FileSystem";
            public const string FreeSpace_COL = "FreeSpace";
            public const string IndexingEnabled_COL = "IndexingEnabled";
            public const string InstallDate_COL = "InstallDate";
            public const string Label_COL = "Label";
            public const string LastErrorCode_COL = "LastErrorCode";
            public const string MaximumFileNameLength_COL = "MaximumFileNameLength";
            public const string Name_COL = "Name";
            public const string NumberOfBlocks_COL = "NumberOfBlocks";
            public const string PNPDeviceID_COL = "PNPDeviceID";
            public const string PowerManagementCapabilities_COL = "PowerManagementCapabilities";
            public const string PowerManagementSupported_COL = "PowerManagementSupported";
            public const string Purpose_COL = "Purpose";
            public const string QuotasEnabled_COL = "QuotasEnabled";
            public const string QuotasIncomplete_COL = "QuotasIncomplete";
            public const string QuotasRebuilding_COL = "QuotasRebuilding";
            public const string Status_COL = "Status";
            public const string StatusInfo_COL = "StatusInfo";
            public const string SystemCreationClassName_COL = "SystemCreationClassName";
            public const string SystemName_COL = "SystemName";
            public const string SerialNumber_COL = "SerialNumber";
            public const string SupportsDiskQuotas_COL = "SupportsDiskQuotas";
            public const string SupportsFileBasedCompression_COL = "SupportsFileBasedCompression";

            /// <summary>
            /// Creates the dictionary on first use, which is normally the first selected field the
            /// constructor stores. If the field list matched nothing, the first getter creates an
            /// empty dictionary here, and that getter's key lookup then fails.
            /// </summary>
            private Dictionary<string, object> values
            {
                get
                {
                    if (_values == null) _values = new Dictionary<string, object>();
                    return _values;
                }
            }

            /// <summary>
            /// Text form of the wrapped ManagementObject, captured once in the constructor for
            /// debugging output; it is not recomputed if the object later changes.
            /// </summary>
            public string ManagementObjectInfo { get { return _managementObjectInfo; } }

            /// <summary>
            /// Stays null until the values accessor first runs; code in this class reaches it
            /// through that accessor.
            /// </summary>
            private Dictionary<string, object> _values = null;
            private string _managementObjectInfo = null;
            /// <summary>
            /// Copies the selected properties of managementObject into the values dictionary once,
            /// so later getter calls never go back to WMI. fields is a comma-separated list of
            /// property names, or null or "*" for every property. managementObject must not be
            /// null, because its ToString is called before anything else.
            /// </summary>
            public Win32_Volume_MOW(string fields, ManagementObject managementObject)
            {
                // set some debugging info
                _managementObjectInfo = managementObject.ToString();

                // An empty array is the marker for 'copy every field'; each test below checks
                // Length == 0 before looking for a name.
                string[] fieldsArray = new string[] { };
                // Only null or the exact string "*" selects every field. The case-insensitive
                // comparison makes no difference for "*". A value with spaces such as " *" is
                // treated as a list whose only entry, "*", names no property, so nothing is
                // copied.
                if (fields != null && String.Compare(fields, "*", true) != 0)
                {
                    List<string> fieldsList = new List<string>();
                    
                    // Splitting and then trimming lets callers put spaces around commas: "Name,
                    // Capacity , FreeSpace" becomes Name, Capacity and FreeSpace. An empty fields
                    // string splits into one empty name, so the array is not empty and no property
                    // is copied. A trailing comma only adds an empty entry that matches nothing.
                    string[] tmpFieldsArray = fields.Split(new char[] { ',' });
                    foreach (string fld in tmpFieldsArray) fieldsList.Add(fld.Trim());
                    fieldsArray = fieldsList.ToArray();
                }

                // Enumerable.Contains compares strings ordinally and case-sensitively, so
                // "automount" would not select Automount. Names that match none of these constants
                // are ignored without error, and a name listed twice is still copied only once.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Automount_COL))
                {
                    // The value is stored even when the WMI property is null, so the key exists
                    // and the getter's lookup succeeds; what happens after that depends on how
                    // that getter casts.
                    values[WMI.Win32_Volume_MOW.Automount_COL] = managementObject[WMI.Win32_Volume_MOW.Automount_COL];
                }
                    // Each property has its own independent test, so the order of these blocks
                    // does not matter. Adding a property takes a constant, a test here and a
                    // getter, all using the same name.
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Availability_COL))
                {
                    values[WMI.Win32_Volume_MOW.Availability_COL] = managementObject[WMI.Win32_Volume_MOW.Availability_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.BlockSize_COL))
                {
                    values[WMI.Win32_Volume_MOW.BlockSize_COL] = managementObject[WMI.Win32_Volume_MOW.BlockSize_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Capacity_COL))
                {
                    values[WMI.Win32_Volume_MOW.Capacity_COL] = managementObject[WMI.Win32_Volume_MOW.Capacity_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Caption_COL))
                {
                    values[WMI.Win32_Volume_MOW.Caption_COL] = managementObject[WMI.Win32_Volume_MOW.Caption_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Compressed_COL))
                {
                    values[WMI.Win32_Volume_MOW.Compressed_COL] = managementObject[WMI.Win32_Volume_MOW.Compressed_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.ConfigManagerErrorCode_COL))
                {
                    values[WMI.Win32_Volume_MOW.ConfigManagerErrorCode_COL] = managementObject[WMI.Win32_Volume_MOW.ConfigManagerErrorCode_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.ConfigManagerUserConfig_COL))
                {
                    values[WMI.Win32_Volume_MOW.ConfigManagerUserConfig_COL] = managementObject[WMI.Win32_Volume_MOW.ConfigManagerUserConfig_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.CreationClassName_COL))
                {
                    values[WMI.Win32_Volume_MOW.CreationClassName_COL] = managementObject[WMI.Win32_Volume_MOW.CreationClassName_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Description_COL))
                {
                    values[WMI.Win32_Volume_MOW.Description_COL] = managementObject[WMI.Win32_Volume_MOW.Description_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.DeviceID_COL))
                {
                    values[WMI.Win32_Volume_MOW.DeviceID_COL] = managementObject[WMI.Win32_Volume_MOW.DeviceID_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.DirtyBitSet_COL))
                {
                    values[WMI.Win32_Volume_MOW.DirtyBitSet_COL] = managementObject[WMI.Win32_Volume_MOW.DirtyBitSet_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.DriveLetter_COL))
                {
                    values[WMI.Win32_Volume_MOW.DriveLetter_COL] = managementObject[WMI.Win32_Volume_MOW.DriveLetter_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.DriveType_COL))
                {
                    values[WMI.Win32_Volume_MOW.DriveType_COL] = managementObject[WMI.Win32_Volume_MOW.DriveType_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.ErrorCleared_COL))
                {
                    values[WMI.Win32_Volume_MOW.ErrorCleared_COL] = managementObject[WMI.Win32_Volume_MOW.ErrorCleared_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.ErrorDescription_COL))
                {
                    values[WMI.Win32_Volume_MOW.ErrorDescription_COL] = managementObject[WMI.Win32_Volume_MOW.ErrorDescription_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.ErrorMethodology_COL))
                {
                    values[WMI.Win32_Volume_MOW.ErrorMethodology_COL] = managementObject[WMI.Win32_Volume_MOW.ErrorMethodology_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.FileSystem_COL))
                {
                    values[WMI.Win32_Volume_MOW.FileSystem_COL] = managementObject[WMI.Win32_Volume_MOW.FileSystem_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.FreeSpace_COL))
                {
                    values[WMI.Win32_Volume_MOW.FreeSpace_COL] = managementObject[WMI.Win32_Volume_MOW.FreeSpace_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.IndexingEnabled_COL))
                {
                    values[WMI.Win32_Volume_MOW.IndexingEnabled_COL] = managementObject[WMI.Win32_Volume_MOW.IndexingEnabled_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.InstallDate_COL))
                {
                    // InstallDate is kept as its raw DMTF string; it becomes a DateTime only when
                    // the InstallDate getter runs.
                    values[WMI.Win32_Volume_MOW.InstallDate_COL] = managementObject[WMI.Win32_Volume_MOW.InstallDate_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Label_COL))
                {
                    values[WMI.Win32_Volume_MOW.Label_COL] = managementObject[WMI.Win32_Volume_MOW.Label_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.LastErrorCode_COL))
                {
                    values[WMI.Win32_Volume_MOW.LastErrorCode_COL] = managementObject[WMI.Win32_Volume_MOW.LastErrorCode_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.MaximumFileNameLength_COL))
                {
                    values[WMI.Win32_Volume_MOW.MaximumFileNameLength_COL] = managementObject[WMI.Win32_Volume_MOW.MaximumFileNameLength_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Name_COL))
                {
                    values[WMI.Win32_Volume_MOW.Name_COL] = managementObject[WMI.Win32_Volume_MOW.Name_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.NumberOfBlocks_COL))
                {
                    values[WMI.Win32_Volume_MOW.NumberOfBlocks_COL] = managementObject[WMI.Win32_Volume_MOW.NumberOfBlocks_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.PNPDeviceID_COL))
                {
                    values[WMI.Win32_Volume_MOW.PNPDeviceID_COL] = managementObject[WMI.Win32_Volume_MOW.PNPDeviceID_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.PowerManagementCapabilities_COL))
                {
                    // For this array-valued property the dictionary keeps the array object that
                    // the indexer returned, and the getter later hands out that same reference.
                    values[WMI.Win32_Volume_MOW.PowerManagementCapabilities_COL] = managementObject[WMI.Win32_Volume_MOW.PowerManagementCapabilities_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.PowerManagementSupported_COL))
                {
                    values[WMI.Win32_Volume_MOW.PowerManagementSupported_COL] = managementObject[WMI.Win32_Volume_MOW.PowerManagementSupported_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Purpose_COL))
                {
                    values[WMI.Win32_Volume_MOW.Purpose_COL] = managementObject[WMI.Win32_Volume_MOW.Purpose_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.QuotasEnabled_COL))
                {
                    values[WMI.Win32_Volume_MOW.QuotasEnabled_COL] = managementObject[WMI.Win32_Volume_MOW.QuotasEnabled_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.QuotasIncomplete_COL))
                {
                    values[WMI.Win32_Volume_MOW.QuotasIncomplete_COL] = managementObject[WMI.Win32_Volume_MOW.QuotasIncomplete_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.QuotasRebuilding_COL))
                {
                    values[WMI.Win32_Volume_MOW.QuotasRebuilding_COL] = managementObject[WMI.Win32_Volume_MOW.QuotasRebuilding_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.Status_COL))
                {
                    values[WMI.Win32_Volume_MOW.Status_COL] = managementObject[WMI.Win32_Volume_MOW.Status_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.StatusInfo_COL))
                {
                    values[WMI.Win32_Volume_MOW.StatusInfo_COL] = managementObject[WMI.Win32_Volume_MOW.StatusInfo_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.SystemCreationClassName_COL))
                {
                    values[WMI.Win32_Volume_MOW.SystemCreationClassName_COL] = managementObject[WMI.Win32_Volume_MOW.SystemCreationClassName_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.SystemName_COL))
                {
                    values[WMI.Win32_Volume_MOW.SystemName_COL] = managementObject[WMI.Win32_Volume_MOW.SystemName_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.SerialNumber_COL))
                {
                    values[WMI.Win32_Volume_MOW.SerialNumber_COL] = managementObject[WMI.Win32_Volume_MOW.SerialNumber_COL];
                }
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.SupportsDiskQuotas_COL))
                {
                    values[WMI.Win32_Volume_MOW.SupportsDiskQuotas_COL] = managementObject[WMI.Win32_Volume_MOW.SupportsDiskQuotas_COL];
                }
                    // After this last test the dictionary holds exactly the selected names,
                    // including those whose value is null; unselected names have no key at all.
                    if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.Win32_Volume_MOW.SupportsFileBasedCompression_COL))
                {
                    values[WMI.Win32_Volume_MOW.SupportsFileBasedCompression_COL] = managementObject[WMI.Win32_Volume_MOW.SupportsFileBasedCompression_COL];
                }
            }


            /// <summary>
            /// Every getter reads the snapshot taken in the constructor. If Automount was not in
            /// the field list, the lookup throws KeyNotFoundException. If the stored value is null,
            /// unboxing it to bool throws NullReferenceException.
            /// </summary>
            public bool Automount
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.Automount_COL]; }
            }
            public UInt16 Availability
            {
                // Convert.ToUInt16 accepts any boxed numeric type and maps null to 0, so unlike
                // the direct casts this getter does not fail on a null value; a number outside 0
                // to 65535 raises OverflowException.
                get { return Convert.ToUInt16(values[WMI.Win32_Volume_MOW.Availability_COL]); }
            }
            public UInt64 BlockSize
            {
                // A direct unboxing cast needs the stored object to be exactly a boxed UInt64; a
                // boxed UInt32 or a null throws instead of converting.
                get { return (UInt64)values[WMI.Win32_Volume_MOW.BlockSize_COL]; }
            }
            public UInt64 Capacity
            {
                // Unlike BlockSize, Convert maps a null Capacity to 0, so a volume with no
                // capacity value reads as 0 bytes instead of throwing; FreeSpace works the same
                // way.
                get { return Convert.ToUInt64(values[WMI.Win32_Volume_MOW.Capacity_COL]); }
            }
            public string Caption
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Caption_COL]; }
            }
            public bool Compressed
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.Compressed_COL]; }
            }
            public UInt32? ConfigManagerErrorCode
            {
                // Casting to a nullable type turns a stored null into null, so a missing error
                // code reaches the caller without an exception; a non-null value must still be a
                // boxed UInt32.
                get { return (UInt32?)values[WMI.Win32_Volume_MOW.ConfigManagerErrorCode_COL]; }
            }
            public bool ConfigManagerUserConfig
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.ConfigManagerUserConfig_COL]; }
            }
            public string CreationClassName
            {
                get { return (string)values[WMI.Win32_Volume_MOW.CreationClassName_COL]; }
            }
            public string Description
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Description_COL]; }
            }
            public string DeviceID
            {
                get { return (string)values[WMI.Win32_Volume_MOW.DeviceID_COL]; }
            }
            public bool DirtyBitSet
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.DirtyBitSet_COL]; }
            }
            public string DriveLetter
            {
                get { return (string)values[WMI.Win32_Volume_MOW.DriveLetter_COL]; }
            }
            public UInt32 DriveType
            {
                // DriveType is unboxed straight to UInt32 and returned as the raw number, so a
                // null value throws NullReferenceException.
                get { return (UInt32)values[WMI.Win32_Volume_MOW.DriveType_COL]; }
            }
            public bool? ErrorCleared
            {
                // bool? lets a null ErrorCleared through as null, where the plain bool getters
                // such as DirtyBitSet would throw.
                get { return (bool?)values[WMI.Win32_Volume_MOW.ErrorCleared_COL]; }
            }
            public string ErrorDescription
            {
                get { return (string)values[WMI.Win32_Volume_MOW.ErrorDescription_COL]; }
            }
            public string ErrorMethodology
            {
                get { return (string)values[WMI.Win32_Volume_MOW.ErrorMethodology_COL]; }
            }
            public string FileSystem
            {
                get { return (string)values[WMI.Win32_Volume_MOW.FileSystem_COL]; }
            }
            public UInt64 FreeSpace
            {
                get { return Convert.ToUInt64(values[WMI.Win32_Volume_MOW.FreeSpace_COL]); }
            }
            public bool IndexingEnabled
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.IndexingEnabled_COL]; }
            }
            public DateTime InstallDate
            {
                // A null InstallDate becomes DateTime.MinValue through DmtfToDateTime. An
                // unselected InstallDate still throws KeyNotFoundException before any conversion
                // runs.
                get { return DmtfToDateTime(values[WMI.Win32_Volume_MOW.InstallDate_COL]); }
            }
            public string Label
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Label_COL]; }
            }
            public UInt32? LastErrorCode
            {
                get { return (UInt32?)values[WMI.Win32_Volume_MOW.LastErrorCode_COL]; }
            }
            public UInt32 MaximumFileNameLength
            {
                get { return (UInt32)values[WMI.Win32_Volume_MOW.MaximumFileNameLength_COL]; }
            }
            public string Name
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Name_COL]; }
            }
            public UInt64 NumberOfBlocks
            {
                get { return (UInt64)values[WMI.Win32_Volume_MOW.NumberOfBlocks_COL]; }
            }
            public string PNPDeviceID
            {
                get { return (string)values[WMI.Win32_Volume_MOW.PNPDeviceID_COL]; }
            }
            public UInt16[] PowerManagementCapabilities
            {
                // Returns the array stored in the dictionary itself, so a caller that writes into
                // it changes what later reads of this property see; a null value comes back as
                // null.
                get { return (UInt16[])values[WMI.Win32_Volume_MOW.PowerManagementCapabilities_COL]; }
            }
            public bool PowerManagementSupported
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.PowerManagementSupported_COL]; }
            }
            public string Purpose
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Purpose_COL]; }
            }
            public bool QuotasEnabled
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.QuotasEnabled_COL]; }
            }
            public bool QuotasIncomplete
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.QuotasIncomplete_COL]; }
            }
            public bool QuotasRebuilding
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.QuotasRebuilding_COL]; }
            }
            public string Status
            {
                get { return (string)values[WMI.Win32_Volume_MOW.Status_COL]; }
            }
            public UInt16 StatusInfo
            {
                // StatusInfo uses a direct UInt16 unbox while Availability uses Convert.ToUInt16,
                // so only StatusInfo throws on null or on a differently typed number.
                get { return (UInt16)values[WMI.Win32_Volume_MOW.StatusInfo_COL]; }
            }
            public string SystemCreationClassName
            {
                get { return (string)values[WMI.Win32_Volume_MOW.SystemCreationClassName_COL]; }
            }
            public string SystemName
            {
                get { return (string)values[WMI.Win32_Volume_MOW.SystemName_COL]; }
            }
            public UInt32 SerialNumber
            {
                // A plain UInt32 unbox, so a null SerialNumber throws NullReferenceException
                // instead of reading as 0.
                get { return (UInt32)values[WMI.Win32_Volume_MOW.SerialNumber_COL]; }
            }
            public bool SupportsDiskQuotas
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.SupportsDiskQuotas_COL]; }
            }
            public bool SupportsFileBasedCompression
            {
                get { return (bool)values[WMI.Win32_Volume_MOW.SupportsFileBasedCompression_COL]; }
            }
            /// <summary>
            /// FIELDS_ALL holds the same "*" the constructor treats as 'every field', so passing it
            /// as fields copies all the properties above. These three are assignable static fields,
            /// not constants, so an assignment to any of them affects every later reader.
            /// </summary>
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;
            /// <summary>
            /// WMI_TABLE holds the name of the WMI class whose property names this wrapper's
            /// constants use.
            /// </summary>
            public static string WMI_TABLE = "Win32_Volume";
        }


        /// <summary>
        /// WMI Interface for CIM_LogicalFile.
        /// </summary>
        public partial class CIM_LogicalFile_MOW : IWMI_MOW
        {
            /// <summary>
            /// Holds the copied property values; the constructor and every getter reach them
            /// through the values accessor, not through this field directly.
            /// </summary>
            private Dictionary<string, object> _values = null;
            /// <summary>
            /// Set once in the constructor from managementObject.ToString() for debugging.
            /// </summary>
            private string _managementObjectInfo = null;
            /// <summary>
            /// Uses the same field-list rules as the volume constructor: null or exactly "*" means
            /// every property, and anything else is a comma-separated list of trimmed,
            /// case-sensitive names. Each selected CIM_LogicalFile property is copied once into
            /// values, and a property left out cannot be read afterwards.
            /// </summary>
            public CIM_LogicalFile_MOW(string fields, ManagementObject managementObject)
            {
                // set some debugging info
                _managementObjectInfo = managementObject.ToString();

                // Here too, an empty array means 'copy every field'.
                string[] fieldsArray = new string[] { };
                // Any non-null string other than "*" is treated as a list, even an empty string,
                // which selects nothing.
                if (fields != null && String.Compare(fields, "*", true) != 0)
                {
                    List<string> fieldsList = new List<string>();
                    // For example, "FileName, FileSize" yields FileName and FileSize, so only the
                    // FileName and FileSize getters work on this instance and every other getter
                    // throws KeyNotFoundException.
                    string[] tmpFieldsArray = fields.Split(new char[] { ',' });
                    foreach (string fld in tmpFieldsArray) fieldsList.Add(fld.Trim());
                    fieldsArray = fieldsList.ToArray();
                }
                

                // Each test is a single-statement if without braces, so a second statement added
                // beneath it would run for every object, whether or not the field was selected.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Archive_COL))
                    values[WMI.CIM_LogicalFile_MOW.Archive_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Archive_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Caption_COL))
                    values[WMI.CIM_LogicalFile_MOW.Caption_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Caption_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Compressed_COL))
                    values[WMI.CIM_LogicalFile_MOW.Compressed_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Compressed_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.CompressionMethod_COL))
                    values[WMI.CIM_LogicalFile_MOW.CompressionMethod_COL] = managementObject[WMI.CIM_LogicalFile_MOW.CompressionMethod_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.CreationClassName_COL))
                    values[WMI.CIM_LogicalFile_MOW.CreationClassName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.CreationClassName_COL];

                // CreationDate, like InstallDate, LastAccessed and LastModified, is stored as its
                // raw DMTF string and is converted only in its getter.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.CreationDate_COL))
                    values[WMI.CIM_LogicalFile_MOW.CreationDate_COL] = managementObject[WMI.CIM_LogicalFile_MOW.CreationDate_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.CSCreationClassName_COL))
                    values[WMI.CIM_LogicalFile_MOW.CSCreationClassName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.CSCreationClassName_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.CSName_COL))
                    values[WMI.CIM_LogicalFile_MOW.CSName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.CSName_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Description_COL))
                    values[WMI.CIM_LogicalFile_MOW.Description_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Description_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Drive_COL))
                    values[WMI.CIM_LogicalFile_MOW.Drive_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Drive_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.EightDotThreeFileName_COL))
                    values[WMI.CIM_LogicalFile_MOW.EightDotThreeFileName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.EightDotThreeFileName_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Encrypted_COL))
                    values[WMI.CIM_LogicalFile_MOW.Encrypted_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Encrypted_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.EncryptionMethod_COL))
                    values[WMI.CIM_LogicalFile_MOW.EncryptionMethod_COL] = managementObject[WMI.CIM_LogicalFile_MOW.EncryptionMethod_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Extension_COL))
                    values[WMI.CIM_LogicalFile_MOW.Extension_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Extension_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.FileName_COL))
                    values[WMI.CIM_LogicalFile_MOW.FileName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.FileName_COL];

                // FileSize is stored as whatever boxed type the indexer returns, and its getter
                // unboxes it directly to UInt64.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.FileSize_COL))
                    values[WMI.CIM_LogicalFile_MOW.FileSize_COL] = managementObject[WMI.CIM_LogicalFile_MOW.FileSize_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.FileType_COL))
                    values[WMI.CIM_LogicalFile_MOW.FileType_COL] = managementObject[WMI.CIM_LogicalFile_MOW.FileType_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.FSCreationClassName_COL))
                    values[WMI.CIM_LogicalFile_MOW.FSCreationClassName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.FSCreationClassName_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.FSName_COL))
                    values[WMI.CIM_LogicalFile_MOW.FSName_COL] = managementObject[WMI.CIM_LogicalFile_MOW.FSName_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Hidden_COL))
                    values[WMI.CIM_LogicalFile_MOW.Hidden_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Hidden_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.InstallDate_COL))
                    values[WMI.CIM_LogicalFile_MOW.InstallDate_COL] = managementObject[WMI.CIM_LogicalFile_MOW.InstallDate_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.InUseCount_COL))
                    values[WMI.CIM_LogicalFile_MOW.InUseCount_COL] = managementObject[WMI.CIM_LogicalFile_MOW.InUseCount_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.LastAccessed_COL))
                    values[WMI.CIM_LogicalFile_MOW.LastAccessed_COL] = managementObject[WMI.CIM_LogicalFile_MOW.LastAccessed_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.LastModified_COL))
                    values[WMI.CIM_LogicalFile_MOW.LastModified_COL] = managementObject[WMI.CIM_LogicalFile_MOW.LastModified_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Name_COL))
                    values[WMI.CIM_LogicalFile_MOW.Name_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Name_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Path_COL))
                    values[WMI.CIM_LogicalFile_MOW.Path_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Path_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Readable_COL))
                    values[WMI.CIM_LogicalFile_MOW.Readable_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Readable_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Status_COL))
                    values[WMI.CIM_LogicalFile_MOW.Status_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Status_COL];

                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.System_COL))
                    values[WMI.CIM_LogicalFile_MOW.System_COL] = managementObject[WMI.CIM_LogicalFile_MOW.System_COL];

                // After this last test, values holds exactly the selected names, including those
                // whose value is null.
                if (fieldsArray.Length == 0 || fieldsArray.Contains(WMI.CIM_LogicalFile_MOW.Writeable_COL))
                    values[WMI.CIM_LogicalFile_MOW.Writeable_COL] = managementObject[WMI.CIM_LogicalFile_MOW.Writeable_COL];
            }


            /// <summary>
            /// Same getter rules as the volume wrapper: an unselected field throws
            /// KeyNotFoundException, and a null value throws NullReferenceException when unboxed to
            /// bool.
            /// </summary>
            public bool Archive
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Archive_COL]; }
            }
            public string Caption
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Caption_COL]; }
            }
            public bool Compressed
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Compressed_COL]; }
            }
            public string CompressionMethod
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.CompressionMethod_COL]; }
            }
            public string CreationClassName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.CreationClassName_COL]; }
            }
            public DateTime CreationDate
            {
                // DmtfToDateTime turns a null CreationDate into DateTime.MinValue; a non-null
                // value must be a DMTF datetime string.
                get { return DmtfToDateTime(values[WMI.CIM_LogicalFile_MOW.CreationDate_COL]); }
            }
            public string CSCreationClassName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.CSCreationClassName_COL]; }
            }
            public string CSName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.CSName_COL]; }
            }
            public string Description
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Description_COL]; }
            }
            public string Drive
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Drive_COL]; }
            }
            public string EightDotThreeFileName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.EightDotThreeFileName_COL]; }
            }
            public bool Encrypted
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Encrypted_COL]; }
            }
            public string EncryptionMethod
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.EncryptionMethod_COL]; }
            }
            public string Extension
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Extension_COL]; }
            }
            public string FileName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.FileName_COL]; }
            }
            /// <summary>
            /// Direct unbox: a null FileSize throws NullReferenceException, and any boxed type
            /// other than UInt64 throws InvalidCastException.
            /// </summary>
            public UInt64 FileSize
            {
                get { return (UInt64)values[WMI.CIM_LogicalFile_MOW.FileSize_COL]; }
            }
            public string FileType
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.FileType_COL]; }
            }
            public string FSCreationClassName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.FSCreationClassName_COL]; }
            }
            public string FSName
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.FSName_COL]; }
            }
            public bool Hidden
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Hidden_COL]; }
            }
            public DateTime InstallDate
            {
                get { return DmtfToDateTime(values[WMI.CIM_LogicalFile_MOW.InstallDate_COL]); }
            }
            public UInt64 InUseCount
            {
                // InUseCount unboxes to UInt64 in the same way, so a null count throws instead of
                // reading as 0.
                get { return (UInt64)values[WMI.CIM_LogicalFile_MOW.InUseCount_COL]; }
            }
            public DateTime LastAccessed
            {
                // LastAccessed and LastModified both read as DateTime.MinValue when the stored
                // value is null, so in a date comparison an unknown date sorts as the earliest
                // possible time.
                get { return DmtfToDateTime(values[WMI.CIM_LogicalFile_MOW.LastAccessed_COL]); }
            }
            public DateTime LastModified
            {
                get { return DmtfToDateTime(values[WMI.CIM_LogicalFile_MOW.LastModified_COL]); }
            }
            public string Name
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Name_COL]; }
            }
            public string Path
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Path_COL]; }
            }
            public bool Readable
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Readable_COL]; }
            }
            public string Status
            {
                get { return (string)values[WMI.CIM_LogicalFile_MOW.Status_COL]; }
            }
            /// <summary>
            /// Inside this class the simple name System refers to this property. A reference
            /// written as System.Something in the class body is therefore looked up on this bool
            /// instead of the System namespace, so write global::System there.
            /// </summary>
            public bool System
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.System_COL]; }
            }
            public bool Writeable
            {
                get { return (bool)values[WMI.CIM_LogicalFile_MOW.Writeable_COL]; }
            }
            /// <summary>
            /// Passing FIELDS_ALL as the fields argument selects every property. Like the volume
            /// wrapper's statics, these are assignable fields, so changing one changes it for every
            /// user.
            /// </summary>
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;
            /// <summary>
            /// WMI_TABLE names CIM_LogicalFile, the WMI class whose property names this wrapper's
            /// getters expose.
            /// </summary>
            public static string WMI_TABLE = "CIM_LogicalFile";
        }

        #endregion
    }
}
