/*
 * Wraps one Win32_GroupUser association instance. Its two properties, GroupComponent and
 * PartComponent, are copied into a lazily created dictionary at construction and returned untyped.
 * The constructor parses the fields argument the same way as the other wrappers, yet it copies
 * both columns whatever that argument contains. Static strings supply a two-column list, the
 * wildcard, a null filter and the WMI class name.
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
        public class Win32_GroupUser_MOW : IWMI_MOW
        {
            private Dictionary<string, object> _values = null;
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
private string _managementObjectInfo = null;
public string ManagementObjectInfo
{
    get { return _managementObjectInfo; }
}

public Win32_GroupUser_MOW(string fields, ManagementObject managementObject)
{
    _managementObjectInfo = managementObject.ToString();

    string[] fieldArray = new string[] { };
    if (fields != null && string.Compare(fields, "*", true) != 0)
    {
        var fieldList = new List<string>();
        foreach (string field in fields.Split(','))
        {
            fieldList.Add(field.Trim());
        }
        fieldArray = fieldList.ToArray();
    }

        // Copied unconditionally, so both keys always exist and the getters below cannot hit a
        // missing key.
        values[Win32_GroupUser_MOW.GroupComponent_COL] = managementObject[GroupComponent_COL];

        values[Win32_GroupUser_MOW.PartComponent_COL] = managementObject[PartComponent_COL];
}


            // The colums for fields (optional)
            public const string GroupComponent_COL = "GroupComponent";
public const string PartComponent_COL = "PartComponent";

            // Common Wmi Field Definitions:
public object GroupComponent { get { return values[GroupComponent_COL]; } }
public object PartComponent { get { return values[PartComponent_COL]; } }

            // Minimum field override for one full read to complete most subssystem processing and for full dumps
            public static string FIELDS_ONE_MIN = "GroupComponent, PartComponent";
            /// <summary>
            /// "*" selects the same two columns that FIELDS_ONE_MIN already lists.
            /// </summary>
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;
            public static string WMI_TABLE = "Win32_GroupUser";
        }
    }
}
