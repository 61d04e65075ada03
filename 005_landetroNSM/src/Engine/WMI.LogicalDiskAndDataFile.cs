/*
 * Wraps single WMI management objects, logical disks and data files, as typed read-only snapshots.
 * Each wrapper's constructor takes a comma-separated field list and a ManagementObject, and copies
 * only the listed properties into a private dictionary. A null list or "*" copies every property.
 * After construction, each typed property reads its value back from that dictionary with a cast,
 * so no further WMI call is made and the ManagementObject is not kept. Reading a property that was
 * not in the list throws, so callers must request every field they later read. The public static
 * field-list strings give ready-made lists in the format the constructor parses.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Management;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

using landetro.NSM;
using landetro.NSM.Engine;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
  /// <summary>
  /// Snapshot of one logical-disk management object. The constructor decides which properties are
  /// copied. Every getter below only reads the private dictionary, so values never change after
  /// construction. Each getter works only if its key was stored; otherwise the Dictionary indexer
  /// throws KeyNotFoundException.
  /// </summary>
  public class Win32_LogicalDisk_MOW : IWMI_MOW
    {
        #region Available Fields
        /// <summary>
        /// Each _COL constant does two jobs: it is the property name passed to the ManagementObject
        /// indexer, and it is the dictionary key the getter reads. Changing a constant changes both
        /// what is fetched and what is looked up, so the two stay consistent.
        /// </summary>
        public const string Availability_COL = "Availability";
        /// <summary>
        /// Non-nullable value-type getters like this one unbox directly. If the property was stored
        /// but WMI gave null, the cast throws NullReferenceException. If the boxed type is not
        /// exactly ushort, the cast throws InvalidCastException, because unboxing needs an exact
        /// type match.
        /// </summary>
        public ushort Availability
        {
        get
        {
        return (ushort)values[Availability_COL];
        }
        }
        
        public const string BlockSize_COL = "BlockSize";
        public ulong BlockSize
        {
        get
        {
        return (ulong)values[BlockSize_COL];
        }
        }
        
        public const string Caption_COL = "Caption";
        public string Caption
        {
        get
        {
        // Reference-type casts like this one pass a stored null through as null; only a missing
        // key throws.
        return (string)values[Caption_COL];
        }
        }
        
        public const string Compressed_COL = "Compressed";
        public bool Compressed
        {
        get
        {
        return (bool)values[Compressed_COL];
        }
        }
        
        public const string ConfigManagerErrorCode_COL = "ConfigManagerErrorCode";
        /// <summary>
        /// The nullable cast turns a stored null into a null uint? instead of throwing, unlike the
        /// plain uint getters. A key that was never requested still throws KeyNotFoundException.
        /// </summary>
        public uint? ConfigManagerErrorCode
        {
        get
        {
        return (uint?)values[ConfigManagerErrorCode_COL];
        }
        }
        
        public const string ConfigManagerUserConfig_COL = "ConfigManagerUserConfig";
        public bool ConfigManagerUserConfig
        {
        get
        {
        return (bool)values[ConfigManagerUserConfig_COL];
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
        
        public const string Description_COL = "Description";
        public string Description
        {
        get
        {
        return (string)values[Description_COL];
        }
        }
        
        public const string DeviceID_COL = "DeviceID";
        public string DeviceID
        {
        get
        {
        return (string)values[DeviceID_COL];
        }
        }
        
        public const string DriveType_COL = "DriveType";
        public uint DriveType
        {
        get
        {
        // This is unboxed as uint, so the stored object must be a boxed UInt32 for the read to
        // succeed.
        return (uint)values[DriveType_COL];
        }
        }
        
        public const string ErrorCleared_COL = "ErrorCleared";
        /// <summary>
        /// A stored null becomes a null bool?; a stored boxed bool becomes that value.
        /// </summary>
        public bool? ErrorCleared
        {
        get
        {
        return (bool?)values[ErrorCleared_COL];
        }
        }
        
        public const string ErrorDescription_COL = "ErrorDescription";
        public string ErrorDescription
        {
        get
        {
        return (string)values[ErrorDescription_COL];
        }
        }
        
        public const string ErrorMethodology_COL = "ErrorMethodology";
        public string ErrorMethodology
        {
        get
        {
        return (string)values[ErrorMethodology_COL];
        }
        }
        
        public const string FileSystem_COL = "FileSystem";
        public string FileSystem
        {
        get
        {
        return (string)values[FileSystem_COL];
        }
        }
        
        /// <summary>
        /// This getter and Size are the only disk getters here that turn a stored null into a
        /// number rather than throwing.
        /// </summary>
        public const string FreeSpace_COL = "FreeSpace";
        public ulong FreeSpace
        {
        get
        {
        // The null test reads the dictionary first, so a missing key still throws before the
        // fallback applies. Example: a stored null gives 0UL, and a stored boxed 1024UL gives
        // 1024.
        return values[FreeSpace_COL] == null ? 0UL : (ulong)values[FreeSpace_COL];
        }
        }
        
        public const string InstallDate_COL = "InstallDate";
        public DateTime InstallDate
        {
        get
        {
        // The stored value stays the raw string from WMI, and it is converted to a DateTime by
        // ManagementDateTimeConverter on every read, not at construction. A non-string stored
        // value makes the string cast throw InvalidCastException.
        return ManagementDateTimeConverter.ToDateTime((string)values[InstallDate_COL]);
        }
        }
        
        public const string LastErrorCode_COL = "LastErrorCode";
        /// <summary>
        /// The same null-to-null behaviour as ConfigManagerErrorCode applies, through the nullable
        /// cast.
        /// </summary>
        public uint? LastErrorCode
        {
        get
        {
        return (uint?)values[LastErrorCode_COL];
        }
        }
        
        public const string MaximumComponentLength_COL = "MaximumComponentLength";
        public uint MaximumComponentLength
        {
        get
        {
        return (uint)values[MaximumComponentLength_COL];
        }
        }
        
        public const string MediaType_COL = "MediaType";
        public uint MediaType
        {
        get
        {
        return (uint)values[MediaType_COL];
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
        
        public const string NumberOfBlocks_COL = "NumberOfBlocks";
        public ulong NumberOfBlocks
        {
        get
        {
        return (ulong)values[NumberOfBlocks_COL];
        }
        }
        
        public const string PNPDeviceID_COL = "PNPDeviceID";
        public string PNPDeviceID
        {
        get
        {
        return (string)values[PNPDeviceID_COL];
        }
        }
        
        public const string PowerManagementCapabilities_COL = "PowerManagementCapabilities";
        /// <summary>
        /// The cast returns the array object held in the dictionary itself, so a caller that
        /// changes its elements changes what later reads of this property return.
        /// </summary>
        public ushort[] PowerManagementCapabilities
        {
        get
        {
        return (ushort[])values[PowerManagementCapabilities_COL];
        }
        }
        
        public const string PowerManagementSupported_COL = "PowerManagementSupported";
        public bool PowerManagementSupported
        {
        get
        {
        return (bool)values[PowerManagementSupported_COL];
        }
        }
        
        public const string ProviderName_COL = "ProviderName";
        public string ProviderName
        {
        get
        {
        return (string)values[ProviderName_COL];
        }
        }
        
        public const string Purpose_COL = "Purpose";
        public string Purpose
        {
        get
        {
        return (string)values[Purpose_COL];
        }
        }
        
        public const string QuotasDisabled_COL = "QuotasDisabled";
        public bool QuotasDisabled
        {
        get
        {
        return (bool)values[QuotasDisabled_COL];
        }
        }
        
        public const string QuotasIncomplete_COL = "QuotasIncomplete";
        public bool QuotasIncomplete
        {
        get
        {
        return (bool)values[QuotasIncomplete_COL];
        }
        }
        
        public const string QuotasRebuilding_COL = "QuotasRebuilding";
        public bool QuotasRebuilding
        {
        get
        {
        return (bool)values[QuotasRebuilding_COL];
        }
        }
        
        public const string Size_COL = "Size";
        public ulong Size
        {
        get
        {
        // The same null-to-0 rule as FreeSpace applies, so a disk with both values null reads as
        // Size 0 and FreeSpace 0. Any caller dividing FreeSpace by Size must handle a Size of 0
        // itself.
        return values[Size_COL] == null ? 0UL : (ulong)values[Size_COL];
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
        
        public const string StatusInfo_COL = "StatusInfo";
        public ushort StatusInfo
        {
        get
        {
        return (ushort)values[StatusInfo_COL];
        }
        }
        
        public const string SupportsDiskQuotas_COL = "SupportsDiskQuotas";
        public bool SupportsDiskQuotas
        {
        get
        {
        return (bool)values[SupportsDiskQuotas_COL];
        }
        }
        
        public const string SupportsFileBasedCompression_COL = "SupportsFileBasedCompression";
        public bool SupportsFileBasedCompression
        {
        get
        {
        return (bool)values[SupportsFileBasedCompression_COL];
        }
        }
        
        public const string SystemCreationClassName_COL = "SystemCreationClassName";
        public string SystemCreationClassName
        {
        get
        {
        return (string)values[SystemCreationClassName_COL];
        }
        }
        
        public const string SystemName_COL = "SystemName";
        public string SystemName
        {
        get
        {
        return (string)values[SystemName_COL];
        }
        }
        
        public const string VolumeDirty_COL = "VolumeDirty";
        public bool VolumeDirty
        {
        get
        {
        return (bool)values[VolumeDirty_COL];
        }
        }
        
        public const string VolumeName_COL = "VolumeName";
        public string VolumeName
        {
        get
        {
        return (string)values[VolumeName_COL];
        }
        }
        
        public const string VolumeSerialNumber_COL = "VolumeSerialNumber";
        public string VolumeSerialNumber
        {
        get
        {
        return (string)values[VolumeSerialNumber_COL];
        }
        }
        
        /// <summary>
        /// Field lists use the constructor's format: names separated by commas, with the spaces
        /// after each comma removed by Trim. This list is the one-minute list below plus DriveType.
        /// These are static and not readonly, so any assignment to them changes the list for every
        /// later reader.
        /// </summary>
        public static string FIELDS_ONE_DAY = "DeviceID, Name, Size, FreeSpace, DriveType";
        public static string FIELDS_ONE_MINUTE = "DeviceID, Name, Size, FreeSpace";
        /// <summary>
        /// This equals the value the constructor checks for (case-insensitively) to mean all
        /// fields, the same as passing null.
        /// </summary>
        public static string FIELDS_ALL = "*";
        /// <summary>
        /// Null placeholder exposed next to the field lists; nothing in these classes reads it.
        /// </summary>
        public static string NO_WHERE = null;
        /// <summary>
        /// WMI class name string for this wrapper; the constructor does not use it, since it
        /// receives an already-fetched ManagementObject.
        /// </summary>
        public static string WMI_TABLE = "Win32_LogicalDisk";
        #endregion
        #region Helper Stuff
        /// <summary>
        /// The dictionary is created on first access, so an instance that stored nothing still
        /// returns an empty dictionary here, and each getter then throws KeyNotFoundException
        /// instead of NullReferenceException.
        /// </summary>
        private Dictionary<string, object> values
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
        /// The text is captured once at construction, so it stays readable after the
        /// ManagementObject is disposed or goes out of scope, because the wrapper holds no
        /// reference to it.
        /// </summary>
        public string ManagementObjectInfo
        {
          get { return _managementObjectInfo; }
        }

        /// <summary>
        /// Maps _COL names to the raw boxed objects returned by the ManagementObject indexer,
        /// including nulls; only keys that were requested are present.
        /// </summary>
        private Dictionary<string, object> _values = null;
        private string _managementObjectInfo = null;
        #endregion
        /// <summary>
        /// The constructor first parses the field list into wantedFields, then runs one guarded
        /// copy per known property. An empty wantedFields array is the sentinel for copying all
        /// properties.
        /// </summary>
        public Win32_LogicalDisk_MOW(string fields, ManagementObject managementObject)
        {
          // This is the first use of managementObject, so a null argument throws
          // NullReferenceException here before any field is read.
          _managementObjectInfo = managementObject.ToString();
          // This starts empty, so a null or "*" field list leaves it empty, and each test below
          // then takes its Length == 0 branch and copies everything.
          string[] wantedFields = new string[] { };
          // string.Compare with ignoreCase true returns 0 for "*", so neither "*" nor null goes on
          // to the split.
          if(fields!=null && string.Compare(fields,"*",true)!= 0)
          {
            List<string> temp = new List<string>();
            // Example: "DeviceID, Name, Size, FreeSpace" splits into four pieces, three of them
            // with a leading space, which the next loop removes. An empty input string yields one
            // empty piece, so wantedFields has length 1, matches no property, and nothing is
            // copied.
            string[] tempList = fields.Split(new char[] { ',' });
            foreach (string s in tempList)
            {
            // Without the trim, " Name" would not match Name_COL and that field would silently be
            // skipped.
            temp.Add(s.Trim());
            }
            wantedFields = temp.ToArray();
          }
          // Every copy block follows this pattern. Enumerable.Contains compares strings with the
          // default ordinal, case-sensitive equality, so "deviceid" does not match DeviceID_COL.
          // Names in the list that match no constant are ignored without error.
          if (wantedFields.Length == 0 || wantedFields.Contains(Availability_COL))
          {
            // The value is stored as the indexer returns it, null included. Type checks happen
            // only later, when a getter casts it.
            values[Availability_COL] = managementObject[Availability_COL];
          }
          if (wantedFields.Length == 0 ||  wantedFields.Contains( BlockSize_COL))
          {
            values[BlockSize_COL] = managementObject[BlockSize_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Caption_COL))
          {
            values[Caption_COL] = managementObject[Caption_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Compressed_COL))
          {
            values[Compressed_COL] = managementObject[Compressed_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ConfigManagerErrorCode_COL))
          {
            values[ConfigManagerErrorCode_COL] = managementObject[ConfigManagerErrorCode_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ConfigManagerUserConfig_COL))
          {
            values[ConfigManagerUserConfig_COL] = managementObject[ConfigManagerUserConfig_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CreationClassName_COL))
          {
            values[CreationClassName_COL] = managementObject[CreationClassName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Description_COL))
          {
            values[Description_COL] = managementObject[Description_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(DeviceID_COL))
          {
            values[DeviceID_COL] = managementObject[DeviceID_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(DriveType_COL))
          {
            values[DriveType_COL] = managementObject[DriveType_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ErrorCleared_COL))
          {
            values[ErrorCleared_COL] = managementObject[ErrorCleared_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ErrorDescription_COL))
          {
            values[ErrorDescription_COL] = managementObject[ErrorDescription_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ErrorMethodology_COL))
          {
            values[ErrorMethodology_COL] = managementObject[ErrorMethodology_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FileSystem_COL))
          {
            values[FileSystem_COL] = managementObject[FileSystem_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FreeSpace_COL))
          {
            // A null stored here is what the FreeSpace getter turns into 0.
            values[FreeSpace_COL] = managementObject[FreeSpace_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(InstallDate_COL))
          {
            // The raw string is kept here, and the InstallDate getter converts it each time it is
            // read.
            values[InstallDate_COL] = managementObject[InstallDate_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(LastErrorCode_COL))
          {
            values[LastErrorCode_COL] = managementObject[LastErrorCode_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(MaximumComponentLength_COL))
          {
            values[MaximumComponentLength_COL] = managementObject[MaximumComponentLength_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(MediaType_COL))
          {
            values[MediaType_COL] = managementObject[MediaType_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Name_COL))
          {
            values[Name_COL] = managementObject[Name_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(NumberOfBlocks_COL))
          {
            values[NumberOfBlocks_COL] = managementObject[NumberOfBlocks_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(PNPDeviceID_COL))
          {
            values[PNPDeviceID_COL] = managementObject[PNPDeviceID_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(PowerManagementCapabilities_COL))
          {
            values[PowerManagementCapabilities_COL] = managementObject[PowerManagementCapabilities_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(PowerManagementSupported_COL))
          {
            values[PowerManagementSupported_COL] = managementObject[PowerManagementSupported_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(ProviderName_COL))
          {
            values[ProviderName_COL] = managementObject[ProviderName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Purpose_COL))
          {
            values[Purpose_COL] = managementObject[Purpose_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(QuotasDisabled_COL))
          {
            values[QuotasDisabled_COL] = managementObject[QuotasDisabled_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(QuotasIncomplete_COL))
          {
            values[QuotasIncomplete_COL] = managementObject[QuotasIncomplete_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(QuotasRebuilding_COL))
          {
            values[QuotasRebuilding_COL] = managementObject[QuotasRebuilding_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Size_COL))
          {
            // Like FreeSpace, a null stored here reads back as 0 through the Size getter.
            values[Size_COL] = managementObject[Size_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Status_COL))
          {
            values[Status_COL] = managementObject[Status_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(StatusInfo_COL))
          {
            values[StatusInfo_COL] = managementObject[StatusInfo_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(SupportsDiskQuotas_COL))
          {
            values[SupportsDiskQuotas_COL] = managementObject[SupportsDiskQuotas_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(SupportsFileBasedCompression_COL))
          {
            values[SupportsFileBasedCompression_COL] = managementObject[SupportsFileBasedCompression_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(SystemCreationClassName_COL))
          {
            values[SystemCreationClassName_COL] = managementObject[SystemCreationClassName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(SystemName_COL))
          {
            values[SystemName_COL] = managementObject[SystemName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(VolumeDirty_COL))
          {
            values[VolumeDirty_COL] = managementObject[VolumeDirty_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(VolumeName_COL))
          {
            values[VolumeName_COL] = managementObject[VolumeName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(VolumeSerialNumber_COL))
          {
            values[VolumeSerialNumber_COL] = managementObject[VolumeSerialNumber_COL];
          }
        }
    }
  
  /// <summary>
  /// Snapshot of one data-file management object. It works the same way as the disk wrapper: the
  /// constructor copies the requested properties into a private dictionary, and the getters unbox
  /// from it. It has its own _COL constants and field lists, and none of them is shared with the
  /// disk wrapper.
  /// </summary>
  public class CIM_DataFile_MOW : IWMI_MOW
    {
        #region Available Fields
        /// <summary>
        /// As in the disk wrapper, the constant is both the WMI property name and the dictionary
        /// key. The unboxing cast throws NullReferenceException on a stored null and
        /// KeyNotFoundException if AccessMask was not requested.
        /// </summary>
        public const string AccessMask_COL = "AccessMask";
        public uint AccessMask
        {
        get
        {
        return (uint)values[AccessMask_COL];
        }
        }
        
        public const string Archive_COL = "Archive";
        public bool Archive
        {
        get
        {
        return (bool)values[Archive_COL];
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
        
        public const string Compressed_COL = "Compressed";
        public bool Compressed
        {
        get
        {
        return (bool)values[Compressed_COL];
        }
        }
        
        public const string CompressionMethod_COL = "CompressionMethod";
        public string CompressionMethod
        {
        get
        {
        return (string)values[CompressionMethod_COL];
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
        
        public const string CreationDate_COL = "CreationDate";
        public DateTime CreationDate
        {
        get
        {
        // Conversion happens on every read from the stored string, as do the other DateTime
        // getters in this class (InstallDate, LastAccessed, LastModified).
        return ManagementDateTimeConverter.ToDateTime((string)values[CreationDate_COL]);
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
        
        public const string CSName_COL = "CSName";
        public string CSName
        {
        get
        {
        return (string)values[CSName_COL];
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
        
        public const string Drive_COL = "Drive";
        public string Drive
        {
        get
        {
        return (string)values[Drive_COL];
        }
        }
        
        public const string EightDotThreeFileName_COL = "EightDotThreeFileName";
        public string EightDotThreeFileName
        {
        get
        {
        return (string)values[EightDotThreeFileName_COL];
        }
        }
        
        public const string Encrypted_COL = "Encrypted";
        public bool Encrypted
        {
        get
        {
        return (bool)values[Encrypted_COL];
        }
        }
        
        public const string EncryptionMethod_COL = "EncryptionMethod";
        public string EncryptionMethod
        {
        get
        {
        return (string)values[EncryptionMethod_COL];
        }
        }
        
        public const string Extension_COL = "Extension";
        public string Extension
        {
        get
        {
        return (string)values[Extension_COL];
        }
        }
        
        public const string FileName_COL = "FileName";
        public string FileName
        {
        get
        {
        return (string)values[FileName_COL];
        }
        }
        
        public const string FileSize_COL = "FileSize";
        /// <summary>
        /// Unlike the disk Size and FreeSpace getters, this one has no null fallback, so a stored
        /// null throws NullReferenceException when unboxed.
        /// </summary>
        public ulong FileSize
        {
        get
        {
        return (ulong)values[FileSize_COL];
        }
        }
        
        public const string FileType_COL = "FileType";
        public string FileType
        {
        get
        {
        return (string)values[FileType_COL];
        }
        }
        
        public const string FSCreationClassName_COL = "FSCreationClassName";
        public string FSCreationClassName
        {
        get
        {
        return (string)values[FSCreationClassName_COL];
        }
        }
        
        public const string FSName_COL = "FSName";
        public string FSName
        {
        get
        {
        return (string)values[FSName_COL];
        }
        }
        
        public const string Hidden_COL = "Hidden";
        public bool Hidden
        {
        get
        {
        return (bool)values[Hidden_COL];
        }
        }
        
        public const string InstallDate_COL = "InstallDate";
        public DateTime InstallDate
        {
        get
        {
        return ManagementDateTimeConverter.ToDateTime((string)values[InstallDate_COL]);
        }
        }
        
        public const string InUseCount_COL = "InUseCount";
        /// <summary>
        /// It unboxes as ulong with no null guard, so it behaves like the other non-nullable
        /// getters.
        /// </summary>
        public ulong InUseCount
        {
        get
        {
        return (ulong)values[InUseCount_COL];
        }
        }
        
        public const string LastAccessed_COL = "LastAccessed";
        public DateTime LastAccessed
        {
        get
        {
        // It reads the stored raw string and converts it on each call. A missing key throws before
        // any conversion happens.
        return ManagementDateTimeConverter.ToDateTime((string)values[LastAccessed_COL]);
        }
        }
        
        public const string LastModified_COL = "LastModified";
        public DateTime LastModified
        {
        get
        {
        return ManagementDateTimeConverter.ToDateTime((string)values[LastModified_COL]);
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
        
        public const string Name_COL = "Name";
        public string Name
        {
        get
        {
        return (string)values[Name_COL];
        }
        }
        
        public const string Path_COL = "Path";
        public string Path
        {
        get
        {
        return (string)values[Path_COL];
        }
        }
        
        public const string Readable_COL = "Readable";
        public bool Readable
        {
        get
        {
        return (bool)values[Readable_COL];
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
        
        public const string System_COL = "System";
        /// <summary>
        /// This property name hides the System namespace inside this class, so code here that needs
        /// the namespace must use global::System.
        /// </summary>
        public bool System
        {
        get
        {
        return (bool)values[System_COL];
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
        
        public const string Writeable_COL = "Writeable";
        public bool Writeable
        {
        get
        {
        return (bool)values[Writeable_COL];
        }
        }
        
        /// <summary>
        /// This list has a double space after "Path,", but Trim in the constructor removes it,
        /// giving six names: Name, Drive, Path, FileName, FileSize, FileType.
        /// </summary>
        public static string FIELDS_ONE_MIN = "Name, Drive, Path,  FileName, FileSize, FileType";
        /// <summary>
        /// The constructor treats "*" like null and copies all properties.
        /// </summary>
        public static string FIELDS_ALL = "*";
        public static string NO_WHERE = null;
        /// <summary>
        /// WMI class name string for this wrapper; the constructor here does not read it.
        /// </summary>
        public static string WMI_TABLE = "CIM_DataFile";
        #endregion
        #region Helper Stuff
        /// <summary>
        /// It is lazily created, as in the disk wrapper, so getters on an instance with nothing
        /// stored throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, object> values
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
        /// A string captured at construction, so it remains readable without the ManagementObject.
        /// </summary>
        public string ManagementObjectInfo
        {
          get { return _managementObjectInfo; }
        }

        private Dictionary<string, object> _values = null;
        private string _managementObjectInfo = null;
        #endregion
        /// <summary>
        /// This is the same parse-then-copy sequence as the disk constructor. Field-list parsing is
        /// duplicated here, so any change to the list format must be made in both constructors.
        /// </summary>
        public CIM_DataFile_MOW(string fields, ManagementObject managementObject)
        {
          // A null managementObject fails here, before any field list is parsed.
          _managementObjectInfo = managementObject.ToString();
          string[] wantedFields = new string[] { };
          // A null field list or "*" in any case skips parsing, leaving wantedFields empty so that
          // every property is copied.
          if(fields!=null && string.Compare(fields,"*",true)!= 0)
          {
            List<string> temp = new List<string>();
            string[] tempList = fields.Split(new char[] { ',' });
            foreach (string s in tempList)
            {
            // Trimming matters for lists such as FIELDS_ONE_MIN, whose pieces start with one or
            // two spaces.
            temp.Add(s.Trim());
            }
            wantedFields = temp.ToArray();
          }
          // Each block copies its property when wantedFields is empty or contains the exact,
          // case-sensitive name. Unknown names in the list match nothing and are ignored.
          if (wantedFields.Length == 0 || wantedFields.Contains(AccessMask_COL))
          {
            values[AccessMask_COL] = managementObject[AccessMask_COL];
          }
          if (wantedFields.Length == 0 ||  wantedFields.Contains( Archive_COL))
          {
            values[Archive_COL] = managementObject[Archive_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Caption_COL))
          {
            values[Caption_COL] = managementObject[Caption_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Compressed_COL))
          {
            values[Compressed_COL] = managementObject[Compressed_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CompressionMethod_COL))
          {
            values[CompressionMethod_COL] = managementObject[CompressionMethod_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CreationClassName_COL))
          {
            values[CreationClassName_COL] = managementObject[CreationClassName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CreationDate_COL))
          {
            // The raw string is stored, and the CreationDate getter converts it on each read.
            values[CreationDate_COL] = managementObject[CreationDate_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CSCreationClassName_COL))
          {
            values[CSCreationClassName_COL] = managementObject[CSCreationClassName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(CSName_COL))
          {
            values[CSName_COL] = managementObject[CSName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Description_COL))
          {
            values[Description_COL] = managementObject[Description_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Drive_COL))
          {
            values[Drive_COL] = managementObject[Drive_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(EightDotThreeFileName_COL))
          {
            values[EightDotThreeFileName_COL] = managementObject[EightDotThreeFileName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Encrypted_COL))
          {
            values[Encrypted_COL] = managementObject[Encrypted_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(EncryptionMethod_COL))
          {
            values[EncryptionMethod_COL] = managementObject[EncryptionMethod_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Extension_COL))
          {
            values[Extension_COL] = managementObject[Extension_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FileName_COL))
          {
            values[FileName_COL] = managementObject[FileName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FileSize_COL))
          {
            // This may store null, which the FileSize getter cannot unbox.
            values[FileSize_COL] = managementObject[FileSize_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FileType_COL))
          {
            values[FileType_COL] = managementObject[FileType_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FSCreationClassName_COL))
          {
            values[FSCreationClassName_COL] = managementObject[FSCreationClassName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(FSName_COL))
          {
            values[FSName_COL] = managementObject[FSName_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Hidden_COL))
          {
            values[Hidden_COL] = managementObject[Hidden_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(InstallDate_COL))
          {
            values[InstallDate_COL] = managementObject[InstallDate_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(InUseCount_COL))
          {
            values[InUseCount_COL] = managementObject[InUseCount_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(LastAccessed_COL))
          {
            values[LastAccessed_COL] = managementObject[LastAccessed_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(LastModified_COL))
          {
            values[LastModified_COL] = managementObject[LastModified_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Manufacturer_COL))
          {
            values[Manufacturer_COL] = managementObject[Manufacturer_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Name_COL))
          {
            values[Name_COL] = managementObject[Name_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Path_COL))
          {
            values[Path_COL] = managementObject[Path_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Readable_COL))
          {
            values[Readable_COL] = managementObject[Readable_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Status_COL))
          {
            values[Status_COL] = managementObject[Status_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(System_COL))
          {
            // Inside this class, System_COL and the System property both mean the file's system
            // attribute, not the namespace.
            values[System_COL] = managementObject[System_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Version_COL))
          {
            values[Version_COL] = managementObject[Version_COL];
          }
          if (wantedFields.Length == 0 || wantedFields.Contains(Writeable_COL))
          {
            values[Writeable_COL] = managementObject[Writeable_COL];
          }
        }
    }
  }
}
