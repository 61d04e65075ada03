/*
 * Wraps single WMI process records from Win32_Process and Win32_PerfRawData_PerfProc_Process as
 * objects that keep a copy of chosen property values rather than the ManagementObject itself. Each
 * constructor takes a comma-separated field list and one ManagementObject, saves the object's
 * ToString text, and copies each listed property into a string-keyed dictionary. A null list or
 * "*" copies every column the class knows. The typed read-only properties then read back from that
 * dictionary, so a property can be read only if its column was copied at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Permissions;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{
    /// <summary>
    /// This class provides access to the data in WMI
    /// </summary>
    public partial class WMI
    {

        /// <summary>
        /// The Win32_Process Win32_Process_MOW object
        /// </summary>
        public partial class Win32_Process_MOW : IWMI_MOW
        {
            /// <summary>
            /// Holds the copied column values keyed by WMI property name; it starts null, and the
            /// constructor writes into it and the getters read from it through values.
            /// </summary>
            private Dictionary<string, object> _values = null;
            /// <summary>
            /// Set once in the constructor from the WMI object's ToString, so the row can still be
            /// identified without holding a reference to that object.
            /// </summary>
            private string _managementObjectInfo = null;

            /// <summary>
            /// A narrower field list for the constructor. After split and trim it yields six names:
            /// ProcessId, ThreadCount, HandleCount, Name, Description and ExecutablePath. The
            /// double space before Name is removed by Trim, so Name still matches. A column is
            /// copied only when its name equals one of these six strings exactly.
            /// </summary>
            public static string FIELDS_ONE_MIN = "ProcessId, ThreadCount, HandleCount,  Name, Description, ExecutablePath";
            /// <summary>
            /// Passed as fields, this makes the constructor's case-insensitive compare leave the
            /// name array empty, and an empty array means every column is copied.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// Holds null. Like the other static fields here, it is public and not readonly, so an
            /// assignment anywhere changes it for every user of the class.
            /// </summary>
            public static  string NO_WHERE=null;
            /// <summary>
            /// Name of the WMI class whose instances this type wraps.
            /// </summary>
            public static string WMI_TABLE="Win32_Process";
            /// <summary>
            /// Copies the requested properties of one WMI row. managementObject must not be null,
            /// because ToString is called on it before anything else. Each requested name is
            /// trimmed and then matched case-sensitively, so "processid" selects nothing. Example:
            /// "Name, ProcessId" becomes ["Name","ProcessId"], so only those two keys are stored,
            /// and reading ThreadCount later throws KeyNotFoundException.
            /// </summary>
            public Win32_Process_MOW(string fields, ManagementObject managementObject)
            {
                _managementObjectInfo = managementObject.ToString();//only while constructing it... don't want to store the MO
                string[] fiedlsArr = new string[] { };
                // string.Compare with ignoreCase true returns 0 for "*" in any letter case. Any
                // other non-null string, including an empty one, is split into names; an empty
                // string gives one empty name that selects nothing.
                if (fields != null && string.Compare( fields,"*",true)!=0)
                {
                     List<string> fieldList = new List<string>();
                    // Split keeps empty entries, so "Name,,ProcessId" or a trailing comma adds an
                    // empty name that matches no column. A name listed twice is harmless, because
                    // each column is tested only once.
                    foreach (string field in fields.Split(','))
                    {
                        fieldList.Add(field.Trim());
                    }
                    // Enumerable.Contains on this array uses default string equality, which is
                    // ordinal and case-sensitive; that is why a trimmed name must match the
                    // column's spelling exactly.
                    fiedlsArr = fieldList.ToArray<String>();
                }
                // An empty array means copy everything, which is why this test opens every block
                // below. The blocks are independent, and their order only sets the insertion order
                // in the dictionary. Reading a property the WMI object does not carry throws a
                // ManagementException, so a row fetched with a narrower select list can fail here
                // when fields asks for more than that row holds.
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(Caption_COL))
                {
                    // Assigning by key overwrites, so the dictionary holds at most one entry per
                    // column.
                    this.values[Caption_COL] = managementObject[Caption_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(CommandLine_COL))
                {
                    this.values[CommandLine_COL] = managementObject[CommandLine_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(CreationClassName_COL))
                {
                    this.values[CreationClassName_COL] = managementObject[CreationClassName_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(CreationDate_COL))
                {
                    // The date is stored in the raw form WMI returned; conversion happens only
                    // when the CreationDate getter is read.
                    this.values[CreationDate_COL] = managementObject[CreationDate_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(CSCreationClassName_COL))
                {
                    this.values[CSCreationClassName_COL] = managementObject[CSCreationClassName_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(CSName_COL))
                {
                    this.values[CSName_COL] = managementObject[CSName_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(Description_COL))
                {
                    this.values[Description_COL] = managementObject[Description_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(ExecutablePath_COL))
                {
                    this.values[ExecutablePath_COL] = managementObject[ExecutablePath_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(ExecutionState_COL))
                {
                    this.values[ExecutionState_COL] = managementObject[ExecutionState_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(Handle_COL))
                {
                    this.values[Handle_COL] = managementObject[Handle_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(HandleCount_COL))
                {
                    this.values[HandleCount_COL] = managementObject[HandleCount_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(InstallDate_COL))
                {
                    // Stored raw like CreationDate; the InstallDate getter converts it on each
                    // read.
                    this.values[InstallDate_COL] = managementObject[InstallDate_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(KernelModeTime_COL))
                {
                    this.values[KernelModeTime_COL] = managementObject[KernelModeTime_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(MaximumWorkingSetSize_COL))
                {
                    this.values[MaximumWorkingSetSize_COL] = managementObject[MaximumWorkingSetSize_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(MinimumWorkingSetSize_COL))
                {
                    this.values[MinimumWorkingSetSize_COL] = managementObject[MinimumWorkingSetSize_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(Name_COL))
                {
                    this.values[Name_COL] = managementObject[Name_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(OSCreationClassName_COL))
                {
                    this.values[OSCreationClassName_COL] = managementObject[OSCreationClassName_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(OSName_COL))
                {
                    this.values[OSName_COL] = managementObject[OSName_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(OtherOperationCount_COL))
                {
                    this.values[OtherOperationCount_COL] = managementObject[OtherOperationCount_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(OtherTransferCount_COL))
                {
                    this.values[OtherTransferCount_COL] = managementObject[OtherTransferCount_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(PageFaults_COL))
                {
                    this.values[PageFaults_COL] = managementObject[PageFaults_COL];
                }
                if (fiedlsArr.Length==0 || fiedlsArr.Contains(PageFileUsage_COL))
                {
                    this.values[PageFileUsage_COL] = managementObject[PageFileUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ParentProcessId_COL))
                {
                    this.values[ParentProcessId_COL] = managementObject[ParentProcessId_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PeakPageFileUsage_COL))
                {
                    this.values[PeakPageFileUsage_COL] = managementObject[PeakPageFileUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PeakVirtualSize_COL))
                {
                    this.values[PeakVirtualSize_COL] = managementObject[PeakVirtualSize_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PeakWorkingSetSize_COL))
                {
                    this.values[PeakWorkingSetSize_COL] = managementObject[PeakWorkingSetSize_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Priority_COL))
                {
                    this.values[Priority_COL] = managementObject[Priority_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PrivatePageCount_COL))
                {
                    this.values[PrivatePageCount_COL] = managementObject[PrivatePageCount_COL];
                }
                // The process identifier column is copied only when requested; the ProcessId
                // getter depends on this key being present.
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ProcessId_COL))
                {
                    this.values[ProcessId_COL] = managementObject[ProcessId_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(QuotaNonPagedPoolUsage_COL))
                {
                    this.values[QuotaNonPagedPoolUsage_COL] = managementObject[QuotaNonPagedPoolUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(QuotaPagedPoolUsage_COL))
                {
                    this.values[QuotaPagedPoolUsage_COL] = managementObject[QuotaPagedPoolUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(QuotaPeakNonPagedPoolUsage_COL))
                {
                    this.values[QuotaPeakNonPagedPoolUsage_COL] = managementObject[QuotaPeakNonPagedPoolUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(QuotaPeakPagedPoolUsage_COL))
                {
                    this.values[QuotaPeakPagedPoolUsage_COL] = managementObject[QuotaPeakPagedPoolUsage_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ReadOperationCount_COL))
                {
                    this.values[ReadOperationCount_COL] = managementObject[ReadOperationCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ReadTransferCount_COL))
                {
                    this.values[ReadTransferCount_COL] = managementObject[ReadTransferCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(SessionId_COL))
                {
                    this.values[SessionId_COL] = managementObject[SessionId_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Status_COL))
                {
                    this.values[Status_COL] = managementObject[Status_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(TerminationDate_COL))
                {
                    // Stored raw; the TerminationDate getter does the conversion.
                    this.values[TerminationDate_COL] = managementObject[TerminationDate_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ThreadCount_COL))
                {
                    this.values[ThreadCount_COL] = managementObject[ThreadCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(UserModeTime_COL))
                {
                    this.values[UserModeTime_COL] = managementObject[UserModeTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(VirtualSize_COL))
                {
                    this.values[VirtualSize_COL] = managementObject[VirtualSize_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WindowsVersion_COL))
                {
                    this.values[WindowsVersion_COL] = managementObject[WindowsVersion_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WorkingSetSize_COL))
                {
                    this.values[WorkingSetSize_COL] = managementObject[WorkingSetSize_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WriteOperationCount_COL))
                {
                    this.values[WriteOperationCount_COL] = managementObject[WriteOperationCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WriteTransferCount_COL))
                {
                    this.values[WriteTransferCount_COL] = managementObject[WriteTransferCount_COL];
                }
            }

            public string Caption
            {
                get
                {
                    // Returns the stored value. It throws KeyNotFoundException if Caption was not
                    // in the constructor's field list, and it returns null if WMI gave null,
                    // because a null reference casts to string without error.
                    return (string)this.values[Caption_COL];
                }
            }

            public string CommandLine
            {
                get
                {
                    return (string)this.values[CommandLine_COL];
                }
            }

            public string CreationClassName
            {
                get
                {
                    return (string)this.values[CreationClassName_COL];
                }
            }

            public System.DateTime CreationDate
            {
                get
                {
                    // Runs DmtfToDateTime on the stored raw value every time this is read, because
                    // only the raw form is kept.
                    return DmtfToDateTime(this.values[CreationDate_COL]);
                }
            }

            public string CSCreationClassName
            {
                get
                {
                    return (string)this.values[CSCreationClassName_COL];
                }
            }

            public string CSName
            {
                get
                {
                    return (string)this.values[CSName_COL];
                }
            }

            public string Description
            {
                get
                {
                    return (string)this.values[Description_COL];
                }
            }

            public string ExecutablePath
            {
                get
                {
                    return (string)this.values[ExecutablePath_COL];
                }
            }

            public ushort ExecutionState
            {
                get
                {
                    // Unboxing requires the stored box to be exactly ushort. A null value from WMI
                    // makes this cast throw NullReferenceException, and a box of any other numeric
                    // type throws InvalidCastException.
                    return (ushort)this.values[ExecutionState_COL];
                }
            }

            public string Handle
            {
                get
                {
                    return (string)this.values[Handle_COL];
                }
            }

            public uint HandleCount
            {
                get
                {
                    // The same unboxing rule applies with uint: the key must have been copied, the
                    // value must be non-null, and the box must hold exactly a uint.
                    return (uint)this.values[HandleCount_COL];
                }
            }

            public System.DateTime InstallDate
            {
                get
                {
                    return DmtfToDateTime(this.values[InstallDate_COL]);
                }
            }

            public ulong KernelModeTime
            {
                get
                {
                    // Unboxes to ulong. A missing key, a null value or a differently typed box
                    // each throws rather than returning zero.
                    return (ulong)this.values[KernelModeTime_COL];
                }
            }

            public uint MaximumWorkingSetSize
            {
                get
                {
                    return (uint)this.values[MaximumWorkingSetSize_COL];
                }
            }

            public uint MinimumWorkingSetSize
            {
                get
                {
                    return (uint)this.values[MinimumWorkingSetSize_COL];
                }
            }

            public string Name
            {
                get
                {
                    // A null reference casts to string, so a null Name from WMI comes back as null
                    // instead of throwing.
                    return (string)this.values[Name_COL];
                }
            }

            public string OSCreationClassName
            {
                get
                {
                    return (string)this.values[OSCreationClassName_COL];
                }
            }

            public string OSName
            {
                get
                {
                    return (string)this.values[OSName_COL];
                }
            }

            public ulong OtherOperationCount
            {
                get
                {
                    return (ulong)this.values[OtherOperationCount_COL];
                }
            }

            public ulong OtherTransferCount
            {
                get
                {
                    return (ulong)this.values[OtherTransferCount_COL];
                }
            }

            public uint PageFaults
            {
                get
                {
                    return (uint)this.values[PageFaults_COL];
                }
            }

            public uint PageFileUsage
            {
                get
                {
                    return (uint)this.values[PageFileUsage_COL];
                }
            }

            public uint ParentProcessId
            {
                get
                {
                    // Throws if ParentProcessId was left out of the constructor's field list, as
                    // it is in FIELDS_ONE_MIN.
                    return (uint)this.values[ParentProcessId_COL];
                }
            }

            public uint PeakPageFileUsage
            {
                get
                {
                    return (uint)this.values[PeakPageFileUsage_COL];
                }
            }

            public ulong PeakVirtualSize
            {
                get
                {
                    return (ulong)this.values[PeakVirtualSize_COL];
                }
            }

            public uint PeakWorkingSetSize
            {
                get
                {
                    return (uint)this.values[PeakWorkingSetSize_COL];
                }
            }

            public uint Priority
            {
                get
                {
                    return (uint)this.values[Priority_COL];
                }
            }

            public ulong PrivatePageCount
            {
                get
                {
                    return (ulong)this.values[PrivatePageCount_COL];
                }
            }

            public uint ProcessId
            {
                get
                {
                    // ProcessId is one of the six names in FIELDS_ONE_MIN, so objects built with
                    // that list can read this property.
                    return (uint)this.values[ProcessId_COL];
                }
            }

            public uint QuotaNonPagedPoolUsage
            {
                get
                {
                    return (uint)this.values[QuotaNonPagedPoolUsage_COL];
                }
            }

            public uint QuotaPagedPoolUsage
            {
                get
                {
                    return (uint)this.values[QuotaPagedPoolUsage_COL];
                }
            }

            public uint QuotaPeakNonPagedPoolUsage
            {
                get
                {
                    return (uint)this.values[QuotaPeakNonPagedPoolUsage_COL];
                }
            }

            public uint QuotaPeakPagedPoolUsage
            {
                get
                {
                    return (uint)this.values[QuotaPeakPagedPoolUsage_COL];
                }
            }

            public ulong ReadOperationCount
            {
                get
                {
                    return (ulong)this.values[ReadOperationCount_COL];
                }
            }

            public ulong ReadTransferCount
            {
                get
                {
                    return (ulong)this.values[ReadTransferCount_COL];
                }
            }

            public uint SessionId
            {
                get
                {
                    return (uint)this.values[SessionId_COL];
                }
            }

            public string Status
            {
                get
                {
                    // Returns null rather than throwing when the stored value is null, like the
                    // other string getters.
                    return (string)this.values[Status_COL];
                }
            }

            public System.DateTime TerminationDate
            {
                get
                {
                    // Converts on each read, as CreationDate does; the key must have been copied
                    // first.
                    return DmtfToDateTime(this.values[TerminationDate_COL]);
                }
            }

            public uint ThreadCount
            {
                get
                {
                    return (uint)this.values[ThreadCount_COL];
                }
            }

            public ulong UserModeTime
            {
                get
                {
                    return (ulong)this.values[UserModeTime_COL];
                }
            }

            public ulong VirtualSize
            {
                get
                {
                    return (ulong)this.values[VirtualSize_COL];
                }
            }

            public string WindowsVersion
            {
                get
                {
                    return (string)this.values[WindowsVersion_COL];
                }
            }

            public ulong WorkingSetSize
            {
                get
                {
                    // Unboxes to ulong. It throws when WorkingSetSize was not requested or came
                    // back null.
                    return (ulong)this.values[WorkingSetSize_COL];
                }
            }

            public ulong WriteOperationCount
            {
                get
                {
                    return (ulong)this.values[WriteOperationCount_COL];
                }
            }

            public ulong WriteTransferCount
            {
                get
                {
                    // This is the last column the constructor copies; like the rest, it is
                    // readable only if that column was selected.
                    return (ulong)this.values[WriteTransferCount_COL];
                }
            }
        }//Win32_Process_MOW

        /// <summary>
        /// The Win32_PerfRawData_PerfProc_Process Win32_PerfRawData_PerfProc_Process_MOW object
        /// </summary>
        public partial class Win32_PerfRawData_PerfProc_Process_MOW : IWMI_MOW
        {

            #region Constants: WMI_COL
            /// <summary>
            /// These strings are both the dictionary keys and the property names read from the
            /// ManagementObject, so changing one changes both sides at once. Names passed in the
            /// constructor's field list must match these spellings exactly.
            /// </summary>
            public const string CreatingProcessID_COL = "CreatingProcessID";

            public const string Description_COL = "Description";

            public const string ElapsedTime_COL = "ElapsedTime";

            public const string Frequency_Object_COL = "Frequency_Object";

            public const string Frequency_PerfTime_COL = "Frequency_PerfTime";

            public const string Frequency_Sys100NS_COL = "Frequency_Sys100NS";

            public const string HandleCount_COL = "HandleCount";

            public const string IDProcess_COL = "IDProcess";

            /// <summary>
            /// The I/O counters are copied and read as ulong by the getters below.
            /// </summary>
            public const string IODataOperationsPerSec_COL = "IODataOperationsPerSec";
            public const string IOOtherOperationsPerSec_COL = "IOOtherOperationsPerSec";
            public const string IOReadBytesPerSec_COL = "IOReadBytesPerSec";
            public const string IOReadOperationsPerSec_COL = "IOReadOperationsPerSec";
            public const string IOWriteBytesPerSec_COL = "IOWriteBytesPerSec";
            public const string IOWriteOperationsPerSec_COL = "IOWriteOperationsPerSec";
            public const string IODataBytesPerSec_COL = "IODataBytesPerSec";
            public const string IOOtherBytesPerSec_COL = "IOOtherBytesPerSec";


            public const string Name_COL = "Name";

            public const string PageFaultsPerSec_COL = "PageFaultsPerSec";

            public const string PageFileBytes_COL = "PageFileBytes";

            public const string PageFileBytesPeak_COL = "PageFileBytesPeak";

            public const string PercentPrivilegedTime_COL = "PercentPrivilegedTime";

            public const string PercentProcessorTime_COL = "PercentProcessorTime";

            public const string PercentUserTime_COL = "PercentUserTime";

            public const string PoolNonpagedBytes_COL = "PoolNonpagedBytes";

            public const string PoolPagedBytes_COL = "PoolPagedBytes";

            public const string PriorityBase_COL = "PriorityBase";

            public const string PrivateBytes_COL = "PrivateBytes";

            public const string ThreadCount_COL = "ThreadCount";

            public const string Timestamp_Object_COL = "Timestamp_Object";

            public const string Timestamp_PerfTime_COL = "Timestamp_PerfTime";

            public const string Timestamp_Sys100NS_COL = "Timestamp_Sys100NS";

            public const string VirtualBytes_COL = "VirtualBytes";

            public const string VirtualBytesPeak_COL = "VirtualBytesPeak";

            public const string WorkingSet_COL = "WorkingSet";

            public const string WorkingSetPeak_COL = "WorkingSetPeak";
            #endregion
            #region Contained Data

            /// <summary>
            /// Starts null and is created by values on first use. The constructor's first column
            /// write creates it; if no column matches, it stays null until a getter touches values.
            /// </summary>
            private Dictionary<string, object> _values = null;
            /// <summary>
            /// Creates the dictionary on first access and returns that same instance on every later
            /// access, so callers never see null here.
            /// </summary>
            private Dictionary<string, object> values
            {
                get
                {
                    if (this._values == null)
                    {
                        this._values = new Dictionary<string, object>();
                    }

                    return this._values;
                }
            }
            private string _managementObjectInfo = null;
            /// <summary>
            /// Returns the text captured in the constructor; the field is assigned nowhere else in
            /// this class.
            /// </summary>
            public string ManagementObjectInfo 
            {
                get
                {
                    return this._managementObjectInfo;
                }
            }
            /// <summary>
            /// Constructor
            /// </summary>
            public Win32_PerfRawData_PerfProc_Process_MOW(string fields, ManagementObject managementObject)
            {
                _managementObjectInfo = managementObject.ToString();//only while constructing it... don't want to store the MO
                // Follows the same parsing rule as the process wrapper: null or "*" in any case
                // leaves the array empty and copies every column, and any other string is split
                // and trimmed. An empty string yields one empty name, which equals none of the
                // constants above, so nothing is copied and the dictionary is never created.
                string[] fiedlsArr = new string[] { };
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    List<string> fieldList = new List<string>();
                    // Empty entries from doubled or trailing commas stay in the list but match no
                    // constant.
                    foreach (string field in fields.Split(','))
                    {
                        fieldList.Add(field.Trim());
                    }
                    fiedlsArr = fieldList.ToArray<String>();
                }
                // Each block reads one named property from managementObject and stores it under
                // the same name. Passing Win32_Process_MOW.FIELDS_ONE_MIN here would copy only
                // Description, HandleCount, Name and ThreadCount, because ProcessId and
                // ExecutablePath are not among this class's constants.
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(CreatingProcessID_COL))
                {
                    this.values[CreatingProcessID_COL] = managementObject[CreatingProcessID_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Description_COL))
                {
                    this.values[Description_COL] = managementObject[Description_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ElapsedTime_COL))
                {
                    // Stored exactly as read from WMI; no time unit conversion is done anywhere in
                    // this class.
                    this.values[ElapsedTime_COL] = managementObject[ElapsedTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Frequency_Object_COL))
                {
                    this.values[Frequency_Object_COL] = managementObject[Frequency_Object_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Frequency_PerfTime_COL))
                {
                    this.values[Frequency_PerfTime_COL] = managementObject[Frequency_PerfTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Frequency_Sys100NS_COL))
                {
                    this.values[Frequency_Sys100NS_COL] = managementObject[Frequency_Sys100NS_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(HandleCount_COL))
                {
                    this.values[HandleCount_COL] = managementObject[HandleCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IDProcess_COL))
                {
                    // The process identifier here is keyed IDProcess, not ProcessId, so a field
                    // list written for Win32_Process must spell it this way to select it.
                    this.values[IDProcess_COL] = managementObject[IDProcess_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IODataOperationsPerSec_COL))
                {
                    this.values[IODataOperationsPerSec_COL] = managementObject[IODataOperationsPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOOtherOperationsPerSec_COL))
                {
                    this.values[IOOtherOperationsPerSec_COL] = managementObject[IOOtherOperationsPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOReadBytesPerSec_COL))
                {
                    this.values[IOReadBytesPerSec_COL] = managementObject[IOReadBytesPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOReadOperationsPerSec_COL))
                {
                    this.values[IOReadOperationsPerSec_COL] = managementObject[IOReadOperationsPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOWriteBytesPerSec_COL))
                {
                    this.values[IOWriteBytesPerSec_COL] = managementObject[IOWriteBytesPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOWriteOperationsPerSec_COL))
                {
                    this.values[IOWriteOperationsPerSec_COL] = managementObject[IOWriteOperationsPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IODataBytesPerSec_COL))
                {
                    this.values[IODataBytesPerSec_COL] = managementObject[IODataBytesPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(IOOtherBytesPerSec_COL))
                {
                    this.values[IOOtherBytesPerSec_COL] = managementObject[IOOtherBytesPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Name_COL))
                {
                    this.values[Name_COL] = managementObject[Name_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PageFaultsPerSec_COL))
                {
                    this.values[PageFaultsPerSec_COL] = managementObject[PageFaultsPerSec_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PageFileBytes_COL))
                {
                    this.values[PageFileBytes_COL] = managementObject[PageFileBytes_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PageFileBytesPeak_COL))
                {
                    this.values[PageFileBytesPeak_COL] = managementObject[PageFileBytesPeak_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PercentPrivilegedTime_COL))
                {
                    this.values[PercentPrivilegedTime_COL] = managementObject[PercentPrivilegedTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PercentProcessorTime_COL))
                {
                    // Stored as read, without scaling, despite the word Percent in its name; this
                    // class computes no rate or percentage, so any such figure is left to the
                    // caller.
                    this.values[PercentProcessorTime_COL] = managementObject[PercentProcessorTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PercentUserTime_COL))
                {
                    this.values[PercentUserTime_COL] = managementObject[PercentUserTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PoolNonpagedBytes_COL))
                {
                    this.values[PoolNonpagedBytes_COL] = managementObject[PoolNonpagedBytes_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PoolPagedBytes_COL))
                {
                    this.values[PoolPagedBytes_COL] = managementObject[PoolPagedBytes_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PriorityBase_COL))
                {
                    this.values[PriorityBase_COL] = managementObject[PriorityBase_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(PrivateBytes_COL))
                {
                    this.values[PrivateBytes_COL] = managementObject[PrivateBytes_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(ThreadCount_COL))
                {
                    this.values[ThreadCount_COL] = managementObject[ThreadCount_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Timestamp_Object_COL))
                {
                    // The timestamp and frequency columns are copied like any other column and are
                    // kept only when requested or when all columns are selected.
                    this.values[Timestamp_Object_COL] = managementObject[Timestamp_Object_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Timestamp_PerfTime_COL))
                {
                    this.values[Timestamp_PerfTime_COL] = managementObject[Timestamp_PerfTime_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(Timestamp_Sys100NS_COL))
                {
                    this.values[Timestamp_Sys100NS_COL] = managementObject[Timestamp_Sys100NS_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(VirtualBytes_COL))
                {
                    this.values[VirtualBytes_COL] = managementObject[VirtualBytes_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(VirtualBytesPeak_COL))
                {
                    this.values[VirtualBytesPeak_COL] = managementObject[VirtualBytesPeak_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WorkingSet_COL))
                {
                    this.values[WorkingSet_COL] = managementObject[WorkingSet_COL];
                }
                if (fiedlsArr.Length == 0 || fiedlsArr.Contains(WorkingSetPeak_COL))
                {
                    // This is the last column copied. Every key that was not selected is simply
                    // absent from the dictionary rather than stored as null.
                    this.values[WorkingSetPeak_COL] = managementObject[WorkingSetPeak_COL];
                }
            }
            #endregion
            #region IWMI_MOW Members

            public uint CreatingProcessID
            {
                get
                {
                    // Unboxes to uint. It throws KeyNotFoundException if the column was not
                    // requested, NullReferenceException if WMI gave null, and InvalidCastException
                    // if the box holds another numeric type.
                    return (uint)this.values[CreatingProcessID_COL];
                }
            }

            public string Description
            {
                get
                {
                    // Returns null when WMI gave null, since the cast is to a reference type; it
                    // still throws if Description was not selected.
                    return (string)this.values[Description_COL];
                }
            }

            public ulong ElapsedTime
            {
                get
                {
                    // Unboxes to ulong with the same failure cases as the other numeric getters.
                    return (ulong)this.values[ElapsedTime_COL];
                }
            }

            public ulong Frequency_Object
            {
                get
                {
                    // Returns the stored ulong as is; no frequency is applied to any counter in
                    // this class.
                    return (ulong)this.values[Frequency_Object_COL];
                }
            }

            public ulong Frequency_PerfTime
            {
                get
                {
                    return (ulong)this.values[Frequency_PerfTime_COL];
                }
            }

            public ulong Frequency_Sys100NS
            {
                get
                {
                    return (ulong)this.values[Frequency_Sys100NS_COL];
                }
            }

            public uint HandleCount
            {
                get
                {
                    // HandleCount is a column of both wrapped classes, so the same field name in a
                    // list selects it in either one.
                    return (uint)this.values[HandleCount_COL];
                }
            }

            public uint IDProcess
            {
                get
                {
                    // IDProcess must have been selected at construction, or this throws
                    // KeyNotFoundException.
                    return (uint)this.values[IDProcess_COL];
                }
            }

            public ulong IODataOperationsPerSec
            {
                get
                {
                    // Returns the raw stored ulong despite PerSec in the name; no per-second rate
                    // is computed here.
                    return (ulong)this.values[IODataOperationsPerSec_COL];
                }
            }

            public ulong IOOtherOperationsPerSec
            {
                get
                {
                    return (ulong)this.values[IOOtherOperationsPerSec_COL];
                }
            }

            public ulong IOReadBytesPerSec
            {
                get
                {
                    // Like the other I/O counters, this is returned as stored, and it throws if
                    // the column was not copied or WMI gave null.
                    return (ulong)this.values[IOReadBytesPerSec_COL];
                }
            }

            public ulong IOReadOperationsPerSec
            {
                get
                {
                    return (ulong)this.values[IOReadOperationsPerSec_COL];
                }
            }

            public ulong IOWriteBytesPerSec
            {
                get
                {
                    return (ulong)this.values[IOWriteBytesPerSec_COL];
                }
            }

            public ulong IOWriteOperationsPerSec
            {
                get
                {
                    return (ulong)this.values[IOWriteOperationsPerSec_COL];
                }
            }
            public ulong IODataBytesPerSec
            {
                get
                {
                    // Unboxes the stored value as ulong. A column left out of the field list makes
                    // this throw instead of returning zero.
                    return (ulong)this.values[IODataBytesPerSec_COL];
                }
            }
            #endregion
        }//Win32_PerfRawData_PerfProc_Process_MOW
    }//WMI

}
