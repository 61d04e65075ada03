/*
 * Wraps one Win32_Directory management object as a snapshot. The constructor copies the requested
 * WMI properties into a private dictionary, and the typed properties read them back later by the
 * same column keys, casting or converting each one. The fields argument controls what is copied:
 * null or "*" takes all thirty-one columns, while a comma-separated list limits the copy. Nothing
 * is re-read from WMI after construction, and reading a property that was not copied throws.
 * FIELDS_ALL, NO_WHERE and WMI_TABLE are static strings naming the wildcard, an empty filter and
 * the WMI class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        public class Win32_Directory_MOW : IWMI_MOW
        {
/// <summary>
/// Backing store for values; it stays null until the first read of values creates it.
/// </summary>
private Dictionary<string, object> _values = null;
/// <summary>
/// Creates the dictionary lazily, so the constructor's first write and every getter find a non-null
/// map. Keys are always the _COL strings.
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
/// Holds the string form of the source object, taken once in the constructor. It lets callers tell
/// which WMI object this snapshot came from without keeping the object.
/// </summary>
private string _managementObjectInfo = null;
public string ManagementObjectInfo
{
    get { return _managementObjectInfo; }
}

/// <summary>
/// managementObject must not be null: ToString is called on it first, which would throw
/// NullReferenceException before any field is copied.
/// </summary>
public Win32_Directory_MOW(string fields, ManagementObject managementObject)
{
    _managementObjectInfo = managementObject.ToString();

    // An empty array means "copy every column". It stays empty when fields is null or equals "*"
    // (compared ignoring case).
    string[] fieldArray = new string[] { };
    // Example: "Name, Path ,Hidden" is split on commas and trimmed to Name, Path and Hidden, so
    // only those three keys are filled. An empty string is not treated as "all": it yields one
    // empty entry that matches no column, so nothing is copied.
    if (fields != null && string.Compare(fields, "*", true) != 0)
    {
        var fieldList = new List<string>();
        foreach (string field in fields.Split(','))
        {
            // Trim removes the spaces after commas, so "Name, Path" matches the constants; without
            // it, " Path" would never match.
            fieldList.Add(field.Trim());
        }
        fieldArray = fieldList.ToArray();
    }

    // If field list isn't specified then we will do everything

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.AccessMask_COL))
    {
        // Contains is an exact, case-sensitive match, so "accessmask" in the list would not select
        // this column. Each block stores under the same constant it reads from, which keeps getter
        // keys and WMI property names identical.
        values[Win32_Directory_MOW.AccessMask_COL] = managementObject[AccessMask_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Archive_COL))
    {
        values[Win32_Directory_MOW.Archive_COL] = managementObject[Archive_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Caption_COL))
    {
        values[Win32_Directory_MOW.Caption_COL] = managementObject[Caption_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Compressed_COL))
    {
        values[Win32_Directory_MOW.Compressed_COL] = managementObject[Compressed_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.CompressionMethod_COL))
    {
        values[Win32_Directory_MOW.CompressionMethod_COL] = managementObject[CompressionMethod_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.CreationClassName_COL))
    {
        values[Win32_Directory_MOW.CreationClassName_COL] = managementObject[CreationClassName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.CreationDate_COL))
    {
        // Stored raw, as WMI returns it; conversion to DateTime happens only inside the
        // CreationDate getter.
        values[Win32_Directory_MOW.CreationDate_COL] = managementObject[CreationDate_COL];
    }
    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.CSCreationClassName_COL))
    {
        values[Win32_Directory_MOW.CSCreationClassName_COL] = managementObject[CSCreationClassName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.CSName_COL))
    {
        values[Win32_Directory_MOW.CSName_COL] = managementObject[CSName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Description_COL))
    {
        values[Win32_Directory_MOW.Description_COL] = managementObject[Description_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Drive_COL))
    {
        values[Win32_Directory_MOW.Drive_COL] = managementObject[Drive_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.EightDotThreeFileName_COL))
    {
        values[Win32_Directory_MOW.EightDotThreeFileName_COL] = managementObject[EightDotThreeFileName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Encrypted_COL))
    {
        values[Win32_Directory_MOW.Encrypted_COL] = managementObject[Encrypted_COL];
    }
    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.EncryptionMethod_COL))
    {
        values[Win32_Directory_MOW.EncryptionMethod_COL] = managementObject[EncryptionMethod_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Extension_COL))
    {
        values[Win32_Directory_MOW.Extension_COL] = managementObject[Extension_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.FileName_COL))
    {
        values[Win32_Directory_MOW.FileName_COL] = managementObject[FileName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.FileSize_COL))
    {
        // Kept boxed as WMI supplies it. The FileSize getter later unboxes it to ulong, which
        // succeeds only if the stored object is exactly a ulong.
        values[Win32_Directory_MOW.FileSize_COL] = managementObject[FileSize_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.FileType_COL))
    {
        values[Win32_Directory_MOW.FileType_COL] = managementObject[FileType_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.FSCreationClassName_COL))
    {
        values[Win32_Directory_MOW.FSCreationClassName_COL] = managementObject[FSCreationClassName_COL];
    }
    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.FSName_COL))
    {
        values[Win32_Directory_MOW.FSName_COL] = managementObject[FSName_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Hidden_COL))
    {
        values[Win32_Directory_MOW.Hidden_COL] = managementObject[Hidden_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.InstallDate_COL))
    {
        values[Win32_Directory_MOW.InstallDate_COL] = managementObject[InstallDate_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.InUseCount_COL))
    {
        values[Win32_Directory_MOW.InUseCount_COL] = managementObject[InUseCount_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.LastAccessed_COL))
    {
        values[Win32_Directory_MOW.LastAccessed_COL] = managementObject[LastAccessed_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.LastModified_COL))
    {
        values[Win32_Directory_MOW.LastModified_COL] = managementObject[LastModified_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Name_COL))
    {
        values[Win32_Directory_MOW.Name_COL] = managementObject[Name_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Path_COL))
    {
        values[Win32_Directory_MOW.Path_COL] = managementObject[Path_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Readable_COL))
    {
        values[Win32_Directory_MOW.Readable_COL] = managementObject[Readable_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Status_COL))
    {
        values[Win32_Directory_MOW.Status_COL] = managementObject[Status_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.System_COL))
    {
        values[Win32_Directory_MOW.System_COL] = managementObject[System_COL];
    }

    if (fieldArray.Length == 0 || fieldArray.Contains(Win32_Directory_MOW.Writeable_COL))
    {
        // Last of the thirty-one columns. A column left out of fieldArray has no key at all in
        // values, rather than a null entry.
        values[Win32_Directory_MOW.Writeable_COL] = managementObject[Writeable_COL];
    }
}


            // The colums for fields (optional)
            public const string AccessMask_COL = "AccessMask";
public const string Archive_COL = "Archive";
public const string Caption_COL = "Caption";
public const string Compressed_COL = "Compressed";
public const string CompressionMethod_COL = "CompressionMethod";
public const string CreationClassName_COL = "CreationClassName";
public const string CreationDate_COL = "CreationDate";
public const string CSCreationClassName_COL = "CSCreationClassName";
public const string CSName_COL = "CSName";
public const string Description_COL = "Description";
public const string Drive_COL = "Drive";
public const string EightDotThreeFileName_COL = "EightDotThreeFileName";
public const string Encrypted_COL = "Encrypted";
public const string EncryptionMethod_COL = "EncryptionMethod";
public const string Extension_COL = "Extension";
public const string FileName_COL = "FileName";
public const string FileSize_COL = "FileSize";
public const string FileType_COL = "FileType";
public const string FSCreationClassName_COL = "FSCreationClassName";
public const string FSName_COL = "FSName";
public const string Hidden_COL = "Hidden";
public const string InstallDate_COL = "InstallDate";
public const string InUseCount_COL = "InUseCount";
public const string LastAccessed_COL = "LastAccessed";
public const string LastModified_COL = "LastModified";
public const string Name_COL = "Name";
public const string Path_COL = "Path";
public const string Readable_COL = "Readable";
public const string Status_COL = "Status";
public const string System_COL = "System";
public const string Writeable_COL = "Writeable";
/// <summary>
/// Every getter indexes the dictionary directly. If the column was excluded by the constructor's
/// field list, this throws KeyNotFoundException, and unboxing a null stored value to uint throws
/// NullReferenceException.
/// </summary>
public uint AccessMask { 
    get {
        return (uint)values[AccessMask_COL];
    }
}
public bool Archive { 
    get {
        return (bool)values[Archive_COL];
    }
}
/// <summary>
/// String getters pass a null stored value through as null, unlike the bool, uint and ulong
/// getters.
/// </summary>
public string Caption { 
    get {
        return (string)values[Caption_COL];
    }
}
public bool Compressed { 
    get {
        return (bool)values[Compressed_COL];
    }
}
public string CompressionMethod { 
    get {
        return (string)values[CompressionMethod_COL];
    }
}
public string CreationClassName { 
    get {
        return (string)values[CreationClassName_COL];
    }
}
/// <summary>
/// Parses the stored DMTF-format text with ManagementDateTimeConverter, so the stored value must be
/// a string. Each read parses again; no result is cached.
/// </summary>
public DateTime CreationDate { 
    get {
        return ManagementDateTimeConverter.ToDateTime((string)values[CreationDate_COL]);
    }
}
public string CSCreationClassName { 
    get {
        return (string)values[CSCreationClassName_COL];
    }
}
public string CSName { 
    get {
        return (string)values[CSName_COL];
    }
}
public string Description { 
    get {
        return (string)values[Description_COL];
    }
}
public string Drive { 
    get {
        return (string)values[Drive_COL];
    }
}
public string EightDotThreeFileName { 
    get {
        return (string)values[EightDotThreeFileName_COL];
    }
}
public bool Encrypted { 
    get {
        return (bool)values[Encrypted_COL];
    }
}
public string EncryptionMethod { 
    get {
        return (string)values[EncryptionMethod_COL];
    }
}
public string Extension { 
    get {
        return (string)values[Extension_COL];
    }
}
public string FileName { 
    get {
        return (string)values[FileName_COL];
    }
}
/// <summary>
/// Unboxing needs the exact stored type: a boxed uint or long here would throw
/// InvalidCastException.
/// </summary>
public ulong FileSize { 
    get {
        return (ulong)values[FileSize_COL];
    }
}
public string FileType { 
    get {
        return (string)values[FileType_COL];
    }
}
public string FSCreationClassName { 
    get {
        return (string)values[FSCreationClassName_COL];
    }
}
public string FSName { 
    get {
        return (string)values[FSName_COL];
    }
}
public bool Hidden { 
    get {
        return (bool)values[Hidden_COL];
    }
}
/// <summary>
/// Passes the raw object to DmtfToDateTime without casting to string first, unlike CreationDate,
/// LastAccessed and LastModified.
/// </summary>
public DateTime InstallDate { 
    get {
        return DmtfToDateTime(values[InstallDate_COL]);
    }
}
public ulong InUseCount { 
    get {
        return (ulong)values[InUseCount_COL];
    }
}
public DateTime LastAccessed { 
    get {
        return ManagementDateTimeConverter.ToDateTime((string)values[LastAccessed_COL]);
    }
}
public DateTime LastModified { 
    get {
        return ManagementDateTimeConverter.ToDateTime((string)values[LastModified_COL]);
    }
}
public string Name { 
    get {
        return (string)values[Name_COL];
    }
}
public string Path { 
    get {
        return (string)values[Path_COL];
    }
}
public bool Readable { 
    get {
        return (bool)values[Readable_COL];
    }
}
public string Status { 
    get {
        return (string)values[Status_COL];
    }
}
public bool System { 
    get {
        return (bool)values[System_COL];
    }
}
public bool Writeable { 
    get {
        return (bool)values[Writeable_COL];
    }
}

            /// <summary>
            /// Matches the constructor's wildcard test, so passing it as fields copies every
            /// column.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// A null filter value.
            /// </summary>
            public static string NO_WHERE = null;
            /// <summary>
            /// The WMI class whose instances this wrapper is built to hold.
            /// </summary>
            public static string WMI_TABLE = "Win32_Directory";
        }
    }
}
