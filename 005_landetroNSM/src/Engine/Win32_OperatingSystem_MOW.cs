/*
 * Wraps one WMI operating-system management object as a typed record. The constructor copies a
 * chosen set of its properties into a private name-to-value dictionary, and each read-only
 * property later reads its entry back and casts or converts it. The set is decided once, from a
 * comma-separated field list or "*" for all, so a getter works only for names selected when the
 * object was built. The _COL constants are both the dictionary keys and the property names passed
 * to the management object, which ties the copy step to the getters.
 */
using landetro.NSM.Interfaces;
using System;
using System.Collections.Generic;
using System.Management;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        /// <summary>
        /// There are no setters, and only the constructor writes to the dictionary, so an instance
        /// keeps the values it was built with.
        /// </summary>
        public class Win32_OperatingSystem_MOW : IWMI_MOW
        {
            /// <summary>
            /// Equals the "*" text that the constructor treats as a request for every property, so
            /// passing it as the fields argument copies them all.
            /// </summary>
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;
            public static string WMI_TABLE = "Win32_OperatingSystem";

            /// <summary>
            /// Holds property values keyed by the _COL names. Entries are the boxed objects exactly
            /// as the management object returned them, possibly null, and are cast only when a
            /// getter reads them.
            /// </summary>
            Dictionary<string, object> _values = null;
            /// <summary>
            /// Set once by the constructor and only returned afterwards.
            /// </summary>
            string _managementObjectInfo = null;

            private Dictionary<string, object> values
            {
                // Created on first use; the constructor is that first user, so every getter reads
                // the dictionary it filled.
                get { if (_values == null) _values = new Dictionary<string, object>(); return _values; }
            }
            public string ManagementObjectInfo
            {
                // Returns the text captured from the management object's ToString at construction,
                // whatever fields were selected.
                get { return _managementObjectInfo; }
            }

            /// <summary>
            /// Copies properties from managementObject into the dictionary. fields is a
            /// comma-separated list of property names, or null or "*" for all. Names that match no
            /// _COL constant are ignored, and a name listed twice has no extra effect because each
            /// property is tested once.
            /// </summary>
            public Win32_OperatingSystem_MOW(string fields, ManagementObject managementObject)
        {
            // Runs first, so a null managementObject throws NullReferenceException before any
            // property is copied.
            _managementObjectInfo = managementObject.ToString();
            // An empty array is the signal to copy every property, which is why each test below
            // starts with Length == 0.
            string[] selectedProperties = new string[0];
            // null and "*" both skip the split and leave the array empty; the ignore-case flag
            // changes nothing for "*", which has no letters.
            if (fields != null && string.Compare(fields, "*", true) != 0)
            {
                List<string> tokenList = new List<string>();
                // Splits on commas and trims each token, so " BuildNumber , Caption" becomes
                // ["BuildNumber", "Caption"]. An empty string still yields one empty token, so the
                // array is non-empty, no property matches, and the dictionary stays empty.
                foreach (var f in fields.Split(',')) tokenList.Add(f.Trim());
                    // From here on, a non-empty array means only listed names are copied.
                    selectedProperties = tokenList.ToArray();
            }
            // Each line below follows this pattern: copy when everything is wanted or when the
            // exact name is listed. The == comparison is ordinal and case-sensitive, so
            // "buildnumber" does not select BuildNumber. With fields "Caption,Version", only the
            // Caption and Version tests pass, and every other getter then throws
            // KeyNotFoundException.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.BuildNumber_COL; })) { values[BuildNumber_COL] = managementObject[BuildNumber_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.BuildType_COL; })) { values[BuildType_COL] = managementObject[BuildType_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Caption_COL; })) { values[Caption_COL] = managementObject[Caption_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CodeSet_COL; })) { values[CodeSet_COL] = managementObject[CodeSet_COL]; }
            // Stored as whatever object the indexer returns; the CountryCode getter later casts it
            // to string, so a non-string value would fail only on read.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CountryCode_COL; })) { values[CountryCode_COL] = managementObject[CountryCode_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CreationClassName_COL; })) { values[CreationClassName_COL] = managementObject[CreationClassName_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CSCreationClassName_COL; })) { values[CSCreationClassName_COL] = managementObject[CSCreationClassName_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CSDVersion_COL; })) { values[CSDVersion_COL] = managementObject[CSDVersion_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CSName_COL; })) { values[CSName_COL] = managementObject[CSName_COL]; }
            // Stored boxed as returned; the CurrentTimeZone getter requires a boxed short here,
            // not an int.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.CurrentTimeZone_COL; })) values[CurrentTimeZone_COL] = managementObject[CurrentTimeZone_COL]; 
            // The four DataExecutionPrevention entries starting here are tested one by one;
            // listing one does not pull in the others.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.DataExecutionPrevention_Available_COL; })) { values[DataExecutionPrevention_Available_COL] = managementObject[DataExecutionPrevention_Available_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.DataExecutionPrevention_32BitApplications_COL; })) { values[DataExecutionPrevention_32BitApplications_COL] = managementObject[DataExecutionPrevention_32BitApplications_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.DataExecutionPrevention_Drivers_COL; })) { values[DataExecutionPrevention_Drivers_COL] = managementObject[DataExecutionPrevention_Drivers_COL]; }
            // This entry is read back as a byte, unlike the three bool entries before it.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.DataExecutionPrevention_SupportPolicy_COL; })) values[DataExecutionPrevention_SupportPolicy_COL] = managementObject[DataExecutionPrevention_SupportPolicy_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Debug_COL; })) { values[Debug_COL] = managementObject[Debug_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Description_COL; })) { values[Description_COL] = managementObject[Description_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Distributed_COL; })) { values[Distributed_COL] = managementObject[Distributed_COL]; }
            // EncryptionLevel is unboxed as uint on read, so a mismatch in the stored type only
            // shows up at that point.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.EncryptionLevel_COL; })) values[EncryptionLevel_COL] = managementObject[EncryptionLevel_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.ForegroundApplicationBoost_COL; })) values[ForegroundApplicationBoost_COL] = managementObject[ForegroundApplicationBoost_COL]; 
            // Memory and paging sizes here and below are kept as raw objects and unboxed as ulong
            // on read, with no unit conversion at either step.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.FreePhysicalMemory_COL; })) values[FreePhysicalMemory_COL] = managementObject[FreePhysicalMemory_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.FreeSpaceInPagingFiles_COL; })) values[FreeSpaceInPagingFiles_COL] = managementObject[FreeSpaceInPagingFiles_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.FreeVirtualMemory_COL; })) values[FreeVirtualMemory_COL] = managementObject[FreeVirtualMemory_COL]; 
            // Date properties are copied as raw strings; conversion to DateTime happens in the
            // getter on every read, not here.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.InstallDate_COL; })) values[InstallDate_COL] = managementObject[InstallDate_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.LargeSystemCache_COL; })) { values[LargeSystemCache_COL] = managementObject[LargeSystemCache_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.LastBootUpTime_COL; })) values[LastBootUpTime_COL] = managementObject[LastBootUpTime_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.LocalDateTime_COL; })) values[LocalDateTime_COL] = managementObject[LocalDateTime_COL]; 
            // Locale is kept as returned and cast to string on read.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Locale_COL; })) { values[Locale_COL] = managementObject[Locale_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Manufacturer_COL; })) { values[Manufacturer_COL] = managementObject[Manufacturer_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.MaxNumberOfProcesses_COL; })) values[MaxNumberOfProcesses_COL] = managementObject[MaxNumberOfProcesses_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.MaxProcessMemorySize_COL; })) values[MaxProcessMemorySize_COL] = managementObject[MaxProcessMemorySize_COL]; 
            // MUILanguages may arrive as a string array; it is kept unchanged and flattened only
            // when the getter runs.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.MUILanguages_COL; })) { values[MUILanguages_COL] = managementObject[MUILanguages_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Name_COL; })) { values[Name_COL] = managementObject[Name_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.NumberOfLicensedUsers_COL; })) values[NumberOfLicensedUsers_COL] = managementObject[NumberOfLicensedUsers_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.NumberOfProcesses_COL; })) values[NumberOfProcesses_COL] = managementObject[NumberOfProcesses_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.NumberOfUsers_COL; })) values[NumberOfUsers_COL] = managementObject[NumberOfUsers_COL]; 
            // OperatingSystemSKU is stored raw and returned as a uint with no lookup or naming.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OperatingSystemSKU_COL; })) values[OperatingSystemSKU_COL] = managementObject[OperatingSystemSKU_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Organization_COL; })) { values[Organization_COL] = managementObject[Organization_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OSArchitecture_COL; })) { values[OSArchitecture_COL] = managementObject[OSArchitecture_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OSLanguage_COL; })) values[OSLanguage_COL] = managementObject[OSLanguage_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OSProductSuite_COL; })) values[OSProductSuite_COL] = managementObject[OSProductSuite_COL]; 
            // OSType is later unboxed as ushort, so the stored object must be exactly that type.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OSType_COL; })) values[OSType_COL] = managementObject[OSType_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.OtherTypeDescription_COL; })) { values[OtherTypeDescription_COL] = managementObject[OtherTypeDescription_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.PAEEnabled_COL; })) values[PAEEnabled_COL] = managementObject[PAEEnabled_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.PlusProductID_COL; })) { values[PlusProductID_COL] = managementObject[PlusProductID_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.PlusVersionNumber_COL; })) { values[PlusVersionNumber_COL] = managementObject[PlusVersionNumber_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Primary_COL; })) values[Primary_COL] = managementObject[Primary_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.ProductType_COL; })) values[ProductType_COL] = managementObject[ProductType_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.RegisteredUser_COL; })) { values[RegisteredUser_COL] = managementObject[RegisteredUser_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SerialNumber_COL; })) { values[SerialNumber_COL] = managementObject[SerialNumber_COL]; }
            // The service-pack major and minor numbers are independent entries, and each getter
            // unboxes its own as ushort.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.ServicePackMajorVersion_COL; })) values[ServicePackMajorVersion_COL] = managementObject[ServicePackMajorVersion_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.ServicePackMinorVersion_COL; })) values[ServicePackMinorVersion_COL] = managementObject[ServicePackMinorVersion_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SizeStoredInPagingFiles_COL; })) values[SizeStoredInPagingFiles_COL] = managementObject[SizeStoredInPagingFiles_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Status_COL; })) { values[Status_COL] = managementObject[Status_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SuiteMask_COL; })) values[SuiteMask_COL] = managementObject[SuiteMask_COL]; 
            // The string-valued entries on this and the next two lines are cast to string on read,
            // so a null entry comes back as null rather than throwing.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SystemDevice_COL; })) { values[SystemDevice_COL] = managementObject[SystemDevice_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SystemDirectory_COL; })) { values[SystemDirectory_COL] = managementObject[SystemDirectory_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.SystemDrive_COL; })) { values[SystemDrive_COL] = managementObject[SystemDrive_COL]; }
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.TotalSwapSpaceSize_COL; })) values[TotalSwapSpaceSize_COL] = managementObject[TotalSwapSpaceSize_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.TotalVirtualMemorySize_COL; })) values[TotalVirtualMemorySize_COL] = managementObject[TotalVirtualMemorySize_COL]; 
            // TotalVisibleMemorySize, like the other sizes, is stored untouched for its ulong
            // getter.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.TotalVisibleMemorySize_COL; })) values[TotalVisibleMemorySize_COL] = managementObject[TotalVisibleMemorySize_COL]; 
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.Version_COL; })) { values[Version_COL] = managementObject[Version_COL]; }
            // Last copy step; after the constructor returns, nothing writes to the dictionary
            // again.
            if (selectedProperties.Length == 0 || Array.Exists<string>(selectedProperties, delegate(string s) { return s == Win32_OperatingSystem_MOW.WindowsDirectory_COL; })) { values[WindowsDirectory_COL] = managementObject[WindowsDirectory_COL]; }
        }

#region Get data

        /// <summary>
        /// Every getter below looks up its own _COL key. If that name was not selected in the
        /// constructor, the Dictionary indexer throws KeyNotFoundException. A (string) cast passes
        /// a null entry through as null.
        /// </summary>
        public const string BuildNumber_COL = "BuildNumber";
        public string BuildNumber
        {
            get
            {
                return (string)values[BuildNumber_COL];
            }
        }
        public const string BuildType_COL = "BuildType";
        public string BuildType
        {
            get
            {
                // Plain string cast: it throws InvalidCastException only if a non-string object
                // was stored.
                return (string)values[BuildType_COL];
            }
        }
        public const string Caption_COL = "Caption";
        public string Caption
        {
            get
            {
                return (string)values[Caption_COL];
            }
        }
        public const string CodeSet_COL = "CodeSet";
        public string CodeSet
        {
            get
            {
                return (string)values[CodeSet_COL];
            }
        }
        public const string CountryCode_COL = "CountryCode";
        public string CountryCode
        {
            get
            {
                return (string)values[CountryCode_COL];
            }
        }
        public const string CreationClassName_COL = "CreationClassName";
        public string CreationClassName
        {
            get
            {
                return (string)values[CreationClassName_COL];
            }
        }
        public const string CSCreationClassName_COL = "CSCreationClassName";
        public string CSCreationClassName
        {
            get
            {
                return (string)values[CSCreationClassName_COL];
            }
        }
        public const string CSDVersion_COL = "CSDVersion";
        public string CSDVersion
        {
            get
            {
                return (string)values[CSDVersion_COL];
            }
        }
        public const string CSName_COL = "CSName";
        public string CSName
        {
            get
            {
                return (string)values[CSName_COL];
            }
        }
        public const string CurrentTimeZone_COL = "CurrentTimeZone";
        public int CurrentTimeZone
        {
            get
            {
                // Unboxes as short and then widens to int, so a stored short of -300 is returned
                // as -300. A boxed int throws InvalidCastException, and a null entry throws
                // NullReferenceException.
                return (short)values[CurrentTimeZone_COL];
            }
        }
        public const string DataExecutionPrevention_Available_COL = "DataExecutionPrevention_Available";
        public bool DataExecutionPrevention_Available
        {
            get
            {
                // Unboxing to bool needs an actual boxed bool; a null entry throws
                // NullReferenceException rather than returning false.
                return (bool)values[DataExecutionPrevention_Available_COL];
            }
        }
        public const string DataExecutionPrevention_32BitApplications_COL = "DataExecutionPrevention_32BitApplications";
        public bool DataExecutionPrevention_32BitApplications
        {
            get
            {
                // Same exact-type bool unboxing as the entry above; it reads only its own key.
                return (bool)values[DataExecutionPrevention_32BitApplications_COL];
            }
        }
        public const string DataExecutionPrevention_Drivers_COL = "DataExecutionPrevention_Drivers";
        public bool DataExecutionPrevention_Drivers
        {
            get
            {
                return (bool)values[DataExecutionPrevention_Drivers_COL];
            }
        }
        public const string DataExecutionPrevention_SupportPolicy_COL = "DataExecutionPrevention_SupportPolicy";
        public byte DataExecutionPrevention_SupportPolicy
        {
            get
            {
                // Unboxed as byte, so the stored object must be a boxed byte; a boxed int holding
                // the same number would throw.
                return (byte)values[DataExecutionPrevention_SupportPolicy_COL];
            }
        }
        public const string Debug_COL = "Debug";
        public bool Debug
        {
            get
            {
                // Returns the stored bool and throws on null, like the other bool getters.
                return (bool)values[Debug_COL];
            }
        }
        public const string Description_COL = "Description";
        public string Description
        {
            get
            {
                return (string)values[Description_COL];
            }
        }
        public const string Distributed_COL = "Distributed";
        public bool Distributed
        {
            get
            {
                return (bool)values[Distributed_COL];
            }
        }
        public const string EncryptionLevel_COL = "EncryptionLevel";
        public uint EncryptionLevel
        {
            get
            {
                // Unboxed as uint; any other boxed numeric type throws InvalidCastException, even
                // if the number would fit.
                return (uint)values[EncryptionLevel_COL];
            }
        }
        public const string ForegroundApplicationBoost_COL = "ForegroundApplicationBoost";
        public byte ForegroundApplicationBoost
        {
            get
            {
                // Same exact-type rule: a boxed byte must have been stored.
                return (byte)values[ForegroundApplicationBoost_COL];
            }
        }
        public const string FreePhysicalMemory_COL = "FreePhysicalMemory";
        public ulong FreePhysicalMemory
        {
            get
            {
                // Unboxed as ulong and returned as stored, without scaling.
                return (ulong)values[FreePhysicalMemory_COL];
            }
        }
        public const string FreeSpaceInPagingFiles_COL = "FreeSpaceInPagingFiles";
        public ulong FreeSpaceInPagingFiles
        {
            get
            {
                return (ulong)values[FreeSpaceInPagingFiles_COL];
            }
        }
        public const string FreeVirtualMemory_COL = "FreeVirtualMemory";
        public ulong FreeVirtualMemory
        {
            get
            {
                return (ulong)values[FreeVirtualMemory_COL];
            }
        }
        public const string InstallDate_COL = "InstallDate";
        public DateTime InstallDate
        {
            get
            {
                // Casts the entry to string and parses it with
                // ManagementDateTimeConverter.ToDateTime, which reads the DMTF date-time text that
                // WMI uses and returns a DateTime in local time.
                return ManagementDateTimeConverter.ToDateTime((string)values[InstallDate_COL]);
            }
        }
        public const string LargeSystemCache_COL = "LargeSystemCache";
        public uint LargeSystemCache
        {
            get
            {
                return (uint)values[LargeSystemCache_COL];
            }
        }
        public const string LastBootUpTime_COL = "LastBootUpTime";
        public DateTime LastBootUpTime
        {
            get
            {
                // Parsed again on each read from the stored text; caching the DateTime would need
                // a separate field.
                return ManagementDateTimeConverter.ToDateTime((string)values[LastBootUpTime_COL]);
            }
        }
        public const string LocalDateTime_COL = "LocalDateTime";
        public DateTime LocalDateTime
        {
            get
            {
                // Uses the same conversion as InstallDate. The value is the text captured at
                // construction, so repeated reads return the same moment rather than the current
                // time.
                return ManagementDateTimeConverter.ToDateTime((string)values[LocalDateTime_COL]);
            }
        }
        public const string Locale_COL = "Locale";
        public string Locale
        {
            get
            {
                return (string)values[Locale_COL];
            }
        }
        public const string Manufacturer_COL = "Manufacturer";
        public string Manufacturer
        {
            get
            {
                return (string)values[Manufacturer_COL];
            }
        }
        public const string MaxNumberOfProcesses_COL = "MaxNumberOfProcesses";
        public uint MaxNumberOfProcesses
        {
            get
            {
                // Returned as the raw uint count.
                return (uint)values[MaxNumberOfProcesses_COL];
            }
        }
        public const string MaxProcessMemorySize_COL = "MaxProcessMemorySize";
        public ulong MaxProcessMemorySize
        {
            get
            {
                // Returned as the raw ulong without conversion.
                return (ulong)values[MaxProcessMemorySize_COL];
            }
        }
        public const string MUILanguages_COL = "MUILanguages";
        public string MUILanguages
        {
            get
            {
                // Reads the entry untyped first, because it may hold a string array or a plain
                // string.
                object value = values[MUILanguages_COL];
                // as yields null instead of throwing when the entry is not a string array.
                string[] languages = value as string[];
                // An array is joined with commas, so ["en-US", "fr-FR"] gives "en-US,fr-FR" and an
                // empty array gives "". Otherwise the entry is cast to string, so null stays null.
                return languages != null ? string.Join(",", languages) : (string)value;
            }
        }
        public const string Name_COL = "Name";
        public string Name
        {
            get
            {
                return (string)values[Name_COL];
            }
        }
        public const string NumberOfLicensedUsers_COL = "NumberOfLicensedUsers";
        public uint NumberOfLicensedUsers
        {
            get
            {
                // The user and process counts here and in the next two getters are all unboxed as
                // uint; each throws NullReferenceException if its entry is null.
                return (uint)values[NumberOfLicensedUsers_COL];
            }
        }
        public const string NumberOfProcesses_COL = "NumberOfProcesses";
        public uint NumberOfProcesses
        {
            get
            {
                return (uint)values[NumberOfProcesses_COL];
            }
        }
        public const string NumberOfUsers_COL = "NumberOfUsers";
        public uint NumberOfUsers
        {
            get
            {
                return (uint)values[NumberOfUsers_COL];
            }
        }
        public const string OperatingSystemSKU_COL = "OperatingSystemSKU";
        public uint OperatingSystemSKU
        {
            get
            {
                // Returned as the raw uint; no mapping to a name is done here.
                return (uint)values[OperatingSystemSKU_COL];
            }
        }
        public const string Organization_COL = "Organization";
        public string Organization
        {
            get
            {
                return (string)values[Organization_COL];
            }
        }
        public const string OSArchitecture_COL = "OSArchitecture";
        public string OSArchitecture
        {
            get
            {
                // String cast, so a null entry is returned as null.
                return (string)values[OSArchitecture_COL];
            }
        }
        public const string OSLanguage_COL = "OSLanguage";
        public uint OSLanguage
        {
            get
            {
                // Raw uint, returned without converting to a culture or name.
                return (uint)values[OSLanguage_COL];
            }
        }
        public const string OSProductSuite_COL = "OSProductSuite";
        public uint OSProductSuite
        {
            get
            {
                // Raw uint, returned without decoding its value.
                return (uint)values[OSProductSuite_COL];
            }
        }
        public const string OSType_COL = "OSType";
        public ushort OSType
        {
            get
            {
                // Unboxed as ushort; the getter returns the raw number.
                return (ushort)values[OSType_COL];
            }
        }
        public const string OtherTypeDescription_COL = "OtherTypeDescription";
        public string OtherTypeDescription
        {
            get
            {
                return (string)values[OtherTypeDescription_COL];
            }
        }
        public const string PAEEnabled_COL = "PAEEnabled";
        public bool PAEEnabled
        {
            get
            {
                // bool unboxing: a null entry throws instead of yielding false.
                return (bool)values[PAEEnabled_COL];
            }
        }
        public const string PlusProductID_COL = "PlusProductID";
        public string PlusProductID
        {
            get
            {
                return (string)values[PlusProductID_COL];
            }
        }
        public const string PlusVersionNumber_COL = "PlusVersionNumber";
        public string PlusVersionNumber
        {
            get
            {
                return (string)values[PlusVersionNumber_COL];
            }
        }
        public const string Primary_COL = "Primary";
        public bool Primary
        {
            get
            {
                // Same bool rule as PAEEnabled.
                return (bool)values[Primary_COL];
            }
        }
        public const string ProductType_COL = "ProductType";
        public uint ProductType
        {
            get
            {
                // Raw uint, with no interpretation of the value.
                return (uint)values[ProductType_COL];
            }
        }
        public const string RegisteredUser_COL = "RegisteredUser";
        public string RegisteredUser
        {
            get
            {
                return (string)values[RegisteredUser_COL];
            }
        }
        public const string SerialNumber_COL = "SerialNumber";
        public string SerialNumber
        {
            get
            {
                return (string)values[SerialNumber_COL];
            }
        }
        public const string ServicePackMajorVersion_COL = "ServicePackMajorVersion";
        public ushort ServicePackMajorVersion
        {
            get
            {
                // Unboxed as ushort, like ServicePackMinorVersion below; the two are never
                // combined here.
                return (ushort)values[ServicePackMajorVersion_COL];
            }
        }
        public const string ServicePackMinorVersion_COL = "ServicePackMinorVersion";
        public ushort ServicePackMinorVersion
        {
            get
            {
                return (ushort)values[ServicePackMinorVersion_COL];
            }
        }
        public const string SizeStoredInPagingFiles_COL = "SizeStoredInPagingFiles";
        public ulong SizeStoredInPagingFiles
        {
            get
            {
                // Raw ulong, same handling as the other size getters.
                return (ulong)values[SizeStoredInPagingFiles_COL];
            }
        }
        public const string Status_COL = "Status";
        public string Status
        {
            get
            {
                return (string)values[Status_COL];
            }
        }
        public const string SuiteMask_COL = "SuiteMask";
        public uint SuiteMask
        {
            get
            {
                // Returned as the raw uint, without splitting or decoding its bits.
                return (uint)values[SuiteMask_COL];
            }
        }
        public const string SystemDevice_COL = "SystemDevice";
        public string SystemDevice
        {
            get
            {
                return (string)values[SystemDevice_COL];
            }
        }
        public const string SystemDirectory_COL = "SystemDirectory";
        public string SystemDirectory
        {
            get
            {
                return (string)values[SystemDirectory_COL];
            }
        }
        public const string SystemDrive_COL = "SystemDrive";
        public string SystemDrive
        {
            get
            {
                return (string)values[SystemDrive_COL];
            }
        }
        public const string TotalSwapSpaceSize_COL = "TotalSwapSpaceSize";
        public ulong TotalSwapSpaceSize
        {
            get
            {
                // This and the next two sizes are unboxed as ulong and returned unchanged.
                return (ulong)values[TotalSwapSpaceSize_COL];
            }
        }
        public const string TotalVirtualMemorySize_COL = "TotalVirtualMemorySize";
        public ulong TotalVirtualMemorySize
        {
            get
            {
                return (ulong)values[TotalVirtualMemorySize_COL];
            }
        }
        public const string TotalVisibleMemorySize_COL = "TotalVisibleMemorySize";
        public ulong TotalVisibleMemorySize
        {
            get
            {
                return (ulong)values[TotalVisibleMemorySize_COL];
            }
        }
        public const string Version_COL = "Version";
        public string Version
        {
            get
            {
                return (string)values[Version_COL];
            }
        }
        public const string WindowsDirectory_COL = "WindowsDirectory";
        public string WindowsDirectory
        {
            get
            {
                // String cast like the other path-like getters; this is the last key the
                // constructor can fill.
                return (string)values[WindowsDirectory_COL];
            }
        }

#endregion
    }
    }
}
