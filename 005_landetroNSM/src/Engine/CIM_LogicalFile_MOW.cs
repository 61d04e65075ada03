/*
 * Part of a wrapper for WMI CIM_LogicalFile objects. It holds a lazily created name-to-value
 * dictionary, the column-name constants that key it, and a read-only accessor for a stored
 * description string of the source object. Each constant's value equals its WMI property name, so
 * one string can serve both as the dictionary key and as the property name.
 */
using System.Collections.Generic;
using System.Management;

using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        public partial class CIM_LogicalFile_MOW : IWMI_MOW
        {
/// <summary>
/// Created on first access and reused afterwards, so callers never see null. Entries written
/// through it last as long as the object does.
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

            // The colums for fields (optional)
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
/// Read-only view of _managementObjectInfo; this part of the class gives callers no way to set it.
/// </summary>
public string ManagementObjectInfo
{
    get { return _managementObjectInfo; }
}
        }
    }
}
