/*
 * Each wrapper class takes a WMI ManagementObject and a comma-separated field list, copies the
 * requested properties into a private dictionary keyed by WMI property name, and then serves them
 * through read-only properties that cast the stored object to the declared type. A null field list
 * or "*" selects every property the wrapper knows; any other list is split on commas and trimmed,
 * and only exact, case-sensitive name matches are copied. All WMI reading happens in the
 * constructor, so later property reads never touch WMI, and reading a property that was not copied
 * throws KeyNotFoundException. Each wrapper also keeps the source object's ToString text, and
 * static members hold the WMI class name and the "*" and null values that query code passes for
 * all fields and no where clause. The two delegates let enumeration code pass each returned
 * object, raw or wrapped, to a callback that stops the loop by clearing its ref flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Permissions;

using landetro.NSM;
using landetro.NSM.Interfaces;

using DLibCommon;
using DLibConnector;


namespace landetro.NSM.Engine
{
	#region ManagedObject wrappers

	/// <summary>
	/// Windows Management Instrumentation (WMI) for .Net applications
	/// </summary>
    public partial class WMI
    {
		#region delegates
		/// <summary>
		/// Used to generically handle returned wmi objects
		/// </summary>
		/// <param name="obj">the ManagementBaseObject (unknown object token)</param>
		/// <param name="continue">used by the callback method to signal when it does not need to iterate any more</param>
		public delegate void EnumerateWMIHandler(ManagementBaseObject obj, ref bool @continue);

		/// <summary>
		/// Used to generically handle returned wmi objects (with use of generics)
		/// </summary>
		/// <param name="mow">the managment object wrapper holding the returned information from WMI</param>
		/// <param name="continue">used by the callback method to signal when it does not need to iterate any more</param>
		public delegate void EnumerateWMIHandler<T_MOW>(T_MOW mow, ref bool @continue) where T_MOW : class, IWMI_MOW;
		#endregion

		#region Win32_NTLogEvent
		/// <summary>
		/// The Win32_NTLogEvent WMI class represents a row or entry in the NT event log file.
		/// Note that this class represents the actual entry that needs to be written into the NT Registry. 
		/// This is not the same as the actual entry that is displayed in the Event Viewer. 
		/// For information about the Event viewer fields, 
		/// see the appropriate Windows NT SDK documentation in the Microsoft Platform SDK, 
		/// Microsoft Developer Network, or from the Win32 GenericReadRecords API.
		/// </summary>
		public partial class Win32_NTLogEvent_MOW : IWMI_MOW
		{
			#region Internal vars
			/// <summary>
			/// Backing store for the copied values, keyed by the WMI property name; it starts null
			/// and is only reached through values.
			/// </summary>
			private Dictionary<string, object> _values = null;
			/// <summary>
			/// Set once by the constructor, so the wrapper can report which object it came from
			/// without keeping the ManagementObject.
			/// </summary>
			private string _managementObjectInfo = null;
			#endregion
			
			/// <summary>
			/// fields selects which properties to copy, for example "EventCode, Logfile" copies two
			/// and null or "*" copies all fifteen; managementObject must not be null.
			/// </summary>
			public Win32_NTLogEvent_MOW(string fields, ManagementObject managementObject)
			{
				// Runs before any field is copied, so a null managementObject fails here with
				// NullReferenceException and nothing is stored.
				_managementObjectInfo = managementObject.ToString();

				
				// parse the list of fields to fill
				string[] fieldsArr = new string[0];
				// An empty fieldsArr is the "copy everything" signal, kept for null or an exact
				// "*". A padded " * " does not pass this test: it is split and trimmed to a single
				// "*", which matches no property, so nothing is copied. An empty string likewise
				// becomes one empty name and copies nothing.
				if (fields != null && string.Compare(fields, "*", true) != 0)
				{
					// Collects the trimmed names before they are turned into the array that every
					// test below reads.
					List<string> fieldsList = new List<string>();
					// Split keeps empty entries, so "Message,,User" yields an empty name that
					// matches no column and is ignored.
					string[] tmpFieldsArr = fields.Split(',');
					foreach (string fieldName in tmpFieldsArr)
					{
						// Trimming lets "Message, User" match both names; letter case is left as
						// is, so "message" matches nothing.
						fieldsList.Add(fieldName.Trim());
					}
					// Example: " EventCode , Logfile " becomes {"EventCode", "Logfile"}, so only
					// those two blocks below copy anything.
					fieldsArr = fieldsList.ToArray();
				}

				// CategoryString
				if(fieldsArr.Length == 0 || fieldsArr.Contains(CategoryString_COL))
				{
					// Every block below tests the same rule: an empty array copies the field,
					// otherwise Contains looks for the exact, case-sensitive name. Storing through
					// the indexer overwrites, so a name listed twice is stored once.
					values[CategoryString_COL] = managementObject[CategoryString_COL];
				}
				// ComputerName
				if(fieldsArr.Length == 0 || fieldsArr.Contains(ComputerName_COL))
				{
					values[ComputerName_COL] = managementObject[ComputerName_COL];
				}
				// Data
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Data_COL))
				{
					// Copied as the ManagementObject indexer returns it, with no conversion; the
					// Data getter later casts whatever was stored here.
					values[Data_COL] = managementObject[Data_COL];
				}
				// EventCode
				if(fieldsArr.Length == 0 || fieldsArr.Contains(EventCode_COL))
				{
					// A WMI property with no value is stored as null, which only fails later if a
					// value-type getter unboxes it.
					values[EventCode_COL] = managementObject[EventCode_COL];
				}
				// EventIdentifier
				if(fieldsArr.Length == 0 || fieldsArr.Contains(EventIdentifier_COL))
				{
					values[EventIdentifier_COL] = managementObject[EventIdentifier_COL];
				}
				// EventType
				if(fieldsArr.Length == 0 || fieldsArr.Contains(EventType_COL))
				{
					values[EventType_COL] = managementObject[EventType_COL];
				}
				// InsertionStrings
				if(fieldsArr.Length == 0 || fieldsArr.Contains(InsertionStrings_COL))
				{
					values[InsertionStrings_COL] = managementObject[InsertionStrings_COL];
				}
				// Logfile
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Logfile_COL))
				{
					values[Logfile_COL] = managementObject[Logfile_COL];
				}
				// Message
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Message_COL))
				{
					values[Message_COL] = managementObject[Message_COL];
				}
				// RecordNumber
				if(fieldsArr.Length == 0 || fieldsArr.Contains(RecordNumber_COL))
				{
					// The boxed value is kept as WMI returns it; its type must match the uint cast
					// in RecordNumber for that getter to succeed.
					values[RecordNumber_COL] = managementObject[RecordNumber_COL];
				}
				// SourceName
				if(fieldsArr.Length == 0 || fieldsArr.Contains(SourceName_COL))
				{
					values[SourceName_COL] = managementObject[SourceName_COL];
				}
				// TimeGenerated
				if(fieldsArr.Length == 0 || fieldsArr.Contains(TimeGenerated_COL))
				{
					// Date values are kept in the form WMI returns them; no time parsing or
					// conversion happens in this wrapper.
					values[TimeGenerated_COL] = managementObject[TimeGenerated_COL];
				}
				// TimeWritten
				if(fieldsArr.Length == 0 || fieldsArr.Contains(TimeWritten_COL))
				{
					values[TimeWritten_COL] = managementObject[TimeWritten_COL];
				}
				// Type
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Type_COL))
				{
					values[Type_COL] = managementObject[Type_COL];
				}
				// User
				if(fieldsArr.Length == 0 || fieldsArr.Contains(User_COL))
				{
					// After the last block the dictionary holds only the selected fields, and no
					// later code adds any.
					values[User_COL] = managementObject[User_COL];
				}
			}

			/// <summary>
			/// Event category string. This data is specific to the source that generated the event log and can be either a string or a string 
			/// identifier corresponding to an entry in the message DLL.
			/// </summary>
			public string CategoryString 
			{ 
				get 
				{
					// Throws KeyNotFoundException if CategoryString was not in the field list; a
					// stored null comes back as null.
					return (string)values[CategoryString_COL];
				}
			}
			
			/// <summary>
			/// Name of the computer that generated this log record.
			/// </summary>
			public string ComputerName
			{ 
				get 
				{
					// The string cast accepts a stored string or null and throws
					// InvalidCastException for any other stored type.
					return (string)values[ComputerName_COL];
				}
			}
			
			/// <summary>
			/// Value used by an event log provider to record application-defined data. Typically, the data is a memory dump of the event log entry, 
			/// but the contents of this property are generated by the application that logged the event. The byte entries are numbered from zero (0).
			/// </summary>
			public byte[] Data 
			{ 
				get 
				{
					// WMI stores the data as a byte array, or null when the entry carries none;
					// any other stored type throws InvalidCastException.
					return (byte[])values[Data_COL];
				}
			}

			/// <summary>
			/// Event code associated with the event. This code is source-specific. 
			/// Use this property in combination with the SourceName and Logfile properties to uniquely identify an event. 
			/// </summary>
			public ushort EventCode
			{ 
				get 
				{
					// Unboxing needs an exact boxed ushort; for example a boxed int holding 7
					// still throws InvalidCastException.
					return (ushort)values[EventCode_COL];
				}
			}

			/// <summary>
			/// Source-generated event identifier. This identifier and the source identify the event log message that should be used 
			/// to display the complete message associated with the log entry.
			/// </summary>
			public uint EventIdentifier
			{ 
				get 
				{
					// Same unboxing rule with uint; reading it without EventIdentifier in the
					// field list throws KeyNotFoundException first.
					return (uint)values[EventIdentifier_COL];
				}
			}

			/// <summary>
			/// Event type. This identifies the current severity of the event entry. Log file event types are defined in DDK.
			/// </summary>
			public byte EventType
			{ 
				get 
				{
					// Reads the EventType entry, which is separate from the Type entry read by the
					// Type property.
					return (byte)values[EventType_COL];
				}
			}

			/// <summary>
			/// List of strings that were specified as inserts in the event message. For each string present in this property, 
			/// the event viewer replaces the corresponding %n parameter in the message where n is the position of the string in 
			/// this array (1 based index). For example, if the first string in this array is present, then the event viewer replaces 
			/// %1 in the message with the contents of the string. All insertion strings are up to 256 characters or can be null.
			/// </summary>
			public string InsertionStrings
			{ 
				get 
				{
					// WMI stores the strings as an array, returned joined by ", "; a stored string
					// or null is returned as is, and any other stored object throws InvalidCastException.
					return values[InsertionStrings_COL] is string[] insertionStrings ? string.Join(", ", insertionStrings) : (string)values[InsertionStrings_COL];
				}
			}

			/// <summary>
			/// String name that specifies this log file.
			/// </summary>
			public string Logfile
			{ 
				get 
				{
					return (string)values[Logfile_COL];
				}
			}

			/// <summary>
			/// Full message text generated by the event viewer using either the message (if it exists) or any of the insertion strings.
			/// </summary>
			public string Message
			{ 
				get 
				{
					return (string)values[Message_COL];
				}
			}

			/// <summary>
			/// Record number assigned to the log record entry. This value is appended to the end of the log entry when written. 
			/// Once written, the log file record numbers never change.
			/// </summary>
			public uint RecordNumber
			{ 
				get 
				{
					// A stored null cannot unbox to uint and throws NullReferenceException.
					return (uint)values[RecordNumber_COL];
				}
			}

			/// <summary>
			/// Source-generated name for the event. This specifies the source name or application name (the module name). 
			/// Use this property in combination with the EventCode and Logfile properties to uniquely identify an event.
			/// This string is restricted to 256 characters or less.
			/// </summary>
			public string SourceName
			{ 
				get 
				{
					return (string)values[SourceName_COL];
				}
			}

			/// <summary>
			/// Date and time the event was generated. Schema specifies this is in local time. The CIM date/time format is yyyymmddHHMMSS.mmmmmmsUUU, 
			/// where sUUU is a 3-digit UTC offset preceded by a plus or minus sign.
			/// </summary>
			public string TimeGenerated
			{ 
				get 
				{
					// Returns the stored text unchanged, so callers that need a DateTime must
					// parse it themselves.
					return (string)values[TimeGenerated_COL];
				}
			}

			/// <summary>
			/// Date and time the event was written. This is equivalent to the date and time encoded in the first 8 bytes of the record's binary data. 
			/// Restricted to a value between 19710101080000.000000+000 and 19710101080000.000000-000. The CIM date/time format is 
			/// yyyymmddHHMMSS.mmmmmmsUUU, where sUUU is a 3-digit UTC offset.
			/// </summary>
			public string TimeWritten
			{ 
				get 
				{
					return (string)values[TimeWritten_COL];
				}
			}

			/// <summary>
			/// Event type. This identifies the current severity of the event entry. Log file event types are defined in DDK.
			/// </summary>
			public string Type
			{ 
				get 
				{
					return (string)values[Type_COL];
				}
			}

			/// <summary>
			/// User security identifier for this event. If the account name is unknown, but the User SID is known, 
			/// the Domain portion of the string is replaced with the text: (Unknown), and the Account portion has the User SID associated with it. 
			/// </summary>
			public string User
			{ 
				get 
				{
					// Like every getter here, this only reads the dictionary filled by the
					// constructor and never queries WMI again.
					return (string)values[User_COL];
				}
			}
		}

		/// <summary>
		/// WMI variables and methods that facilitate accessing Win32_NTLogEvent
		/// </summary>
		public partial class Win32_NTLogEvent_MOW 
		{
			/// <summary>
			/// '*' - selects all fields/columns/properties
			/// </summary>
			public static string FIELDS_ALL = "*";
			/// <summary>
			/// keeps the same value for null 'where' clauses (overloaded methods) - no where condition
			/// </summary>
			public static string NO_WHERE = null;

			/// <summary>
			/// WMI table name used in 'select' queries
			/// </summary>
			public static string WMI_TABLE = "Win32_NTLogEvent";



		}
		#endregion



		#region Win32_Account
		/// <summary>
		/// The Win32_Account WMI class defines common entities of all account objects. 
		/// It is not created, but derived from as the class Win32_UserAccount. 
		/// Classes derived from Win32_Account use its keys and properties without modifications.
		/// </summary>
		public partial class Win32_Account_MOW : IWMI_MOW
		{
			#region fields (used for setting values)
			/// <summary>
			/// Short textual description of the object.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Caption_COL = "Caption";
			/// <summary>
			/// Description of the object.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Description_COL = "Description";
			/// <summary>
			/// If True, the account is disabled.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string Disabled_COL =  "Disabled";
			/// <summary>
			/// Name of the domain to which the account belongs.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Domain_COL =  "Domain";
			/// <summary>
			/// User's full name.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string FullName_COL =  "FullName";
			/// <summary>
			/// Contains an empty string.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string InstallDate_COL =  "InstallDate";
			/// <summary>
			/// If True, the account is local to the computer.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string LocalAccount_COL =  "LocalAccount";
			/// <summary>
			/// If True, the account is locked out.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string Lockout_COL =  "Lockout";
			/// <summary>
			/// Specifies the name of the account. 
			/// For best results, set the Caption property value to an account name.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Name_COL =  "Name";
			/// <summary>
			/// If True, the password may be changed.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string PasswordChangeable_COL =  "PasswordChangeable";
			/// <summary>
			/// If True, the password does not expire.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string PasswordExpires_COL =  "PasswordExpires";
			/// <summary>
			/// If True, a password is required.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string PasswordRequired_COL =  "PasswordRequired";
			/// <summary>
			/// Security identifier of a Win32 account (user or group) when SIDType has any of these values: 1, 2, 4 or 5.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string SID_COL =  "SID";
			/// <summary>
			/// Type of SID. Only accounts with9 a SID have a SIDType: 1 = SID User, 2 = SID Group, 4 = SID Alias, 5 = SID WellKnownGroup.
			/// Data type: uint8
			/// Access type: Read-only
			/// </summary>
			public const string SIDType_COL =  "SIDType";
			/// <summary>
			/// Current status of the object. Various operational and nonoperational statuses can be defined. Operational statuses are "OK," "Degraded," 
			/// and "Pred Fail" (an element, such as a SMART-enabled hard disk drive, might be functioning properly but predicting a failure in the near future). Nonoperational statuses are "Error," "Starting," "Stopping," and "Service." The latter, "Service," could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither "OK" nor in one of the other states.
			/// Data type: string
			/// Access type: Read-only
			/// Value Map: "OK", "Error", "Degraded", "Unknown", "Pred Fail", "Starting", "Stopping", "Service"
			/// </summary>
			public const string Status_COL =  "Status";
			#endregion

			/// <summary>
			/// Creates the dictionary on first use, which is normally the constructor's first
			/// store; if no field matched, the first getter call creates an empty dictionary and
			/// then throws KeyNotFoundException.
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
			/// Returns the text captured by the constructor; nothing else assigns
			/// _managementObjectInfo.
			/// </summary>
			public string ManagementObjectInfo
			{
				get
				{
					return _managementObjectInfo;
				}
			}

			#region Internal vars
			/// <summary>
			/// Filled only through values, which creates it on first access.
			/// </summary>
			private Dictionary<string, object> _values = null;
			private string _managementObjectInfo = null;
			#endregion

			/// <summary>
			/// True when the given object carries a property with the given name.
			/// </summary>
			private static bool HasProperty(ManagementObject managementObject, string name)
			{
				return managementObject.Properties.Cast<PropertyData>().Any(p => p.Name == name);
			}

			/// <summary>
			/// Same selection rule as the event wrapper; for example "Name,SID,Disabled" copies
			/// three of the sixteen account properties and every other getter then throws
			/// KeyNotFoundException.
			/// </summary>
			public Win32_Account_MOW(string fields, ManagementObject managementObject )
			{
				// remember key info
				_managementObjectInfo = managementObject.ToString();

                // parse the list of fields to fill
				string[] fieldsArr = new string[0];
				// Null or exactly "*" leaves fieldsArr empty so every block below copies its
				// field.
				if (fields != null && string.Compare(fields, "*", true) != 0)
				{
					List<string> fieldsList = new List<string>();
					// Empty entries from doubled commas stay in the list but match no column.
					string[] tmpFieldsArr = fields.Split(',');
					foreach (string fieldName in tmpFieldsArr)
					{
						// Case is kept, so "sid" does not match SID_COL.
						fieldsList.Add(fieldName.Trim());
					}
					fieldsArr = fieldsList.ToArray();
				}

				// Caption
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Caption_COL))
				{
					// Each block copies its property when the array is empty or holds the exact
					// name; the indexer overwrites, so duplicates in the list do no harm.
					values[Caption_COL] = managementObject[Caption_COL];
				}
				// Description
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Description_COL))
				{
					values[Description_COL] = managementObject[Description_COL];
				}
				// Disabled
				if((fieldsArr.Length == 0 || fieldsArr.Contains(Disabled_COL)) && HasProperty(managementObject, Disabled_COL))
				{
					// Stored as returned; the Disabled getter later unboxes it to bool.
					values[Disabled_COL] = managementObject[Disabled_COL];
				}
				// Domain
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Domain_COL))
				{
					values[Domain_COL] = managementObject[Domain_COL];
				}
				// FullName
				if((fieldsArr.Length == 0 || fieldsArr.Contains(FullName_COL)) && HasProperty(managementObject, FullName_COL))
				{
					values[FullName_COL] = managementObject[FullName_COL];
				}
				// InstallDate
				if(fieldsArr.Length == 0 || fieldsArr.Contains(InstallDate_COL))
				{
					values[InstallDate_COL] = managementObject[InstallDate_COL];
				}
				// LocalAccount
				if(fieldsArr.Length == 0 || fieldsArr.Contains(LocalAccount_COL))
				{
					// A property with no value stays null here and the bool getter then throws
					// NullReferenceException.
					values[LocalAccount_COL] = managementObject[LocalAccount_COL];
				}
				// Lockout
				if((fieldsArr.Length == 0 || fieldsArr.Contains(Lockout_COL)) && HasProperty(managementObject, Lockout_COL))
				{
					values[Lockout_COL] = managementObject[Lockout_COL];
				}
				// Name
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Name_COL))
				{
					values[Name_COL] = managementObject[Name_COL];
				}
				// PasswordChangeable
				if((fieldsArr.Length == 0 || fieldsArr.Contains(PasswordChangeable_COL)) && HasProperty(managementObject, PasswordChangeable_COL))
				{
					values[PasswordChangeable_COL] = managementObject[PasswordChangeable_COL];
				}
				// PasswordExpires
				if((fieldsArr.Length == 0 || fieldsArr.Contains(PasswordExpires_COL)) && HasProperty(managementObject, PasswordExpires_COL))
				{
					values[PasswordExpires_COL] = managementObject[PasswordExpires_COL];
				}
				// PasswordRequired
				if((fieldsArr.Length == 0 || fieldsArr.Contains(PasswordRequired_COL)) && HasProperty(managementObject, PasswordRequired_COL))
				{
					values[PasswordRequired_COL] = managementObject[PasswordRequired_COL];
				}
				// SID
				if(fieldsArr.Length == 0 || fieldsArr.Contains(SID_COL))
				{
					values[SID_COL] = managementObject[SID_COL];
				}
				// SIDType
				if(fieldsArr.Length == 0 || fieldsArr.Contains(SIDType_COL))
				{
					// The boxed value is stored unchanged; the SIDType getter needs it to be
					// exactly a boxed byte.
					values[SIDType_COL] = managementObject[SIDType_COL];
				}
				// Status
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Status_COL))
				{
					// After this block the dictionary holds only the selected fields.
					values[Status_COL] = managementObject[Status_COL];
				}
			}

			/// <summary>
			/// Short textual description of the object.
			/// </summary>
			public string Caption
			{ 
				get 
				{
					// Throws KeyNotFoundException if Caption was not selected; a stored null
					// returns null.
					return (string)values[Caption_COL];
				}
			}

			/// <summary>
			/// Description of the object.
			/// </summary>
			public string Description
			{ 
				get 
				{
					return (string)values[Description_COL];
				}
			}

			/// <summary>
			/// If True, the account is disabled.
			/// </summary>
			public bool Disabled
			{ 
				get 
				{
					// Unboxing to bool requires a boxed bool; a stored null throws
					// NullReferenceException and any other type throws InvalidCastException.
					return (bool)values[Disabled_COL];
				}
			}

			/// <summary>
			/// Name of the domain to which the account belongs.
			/// </summary>
			public string Domain
			{ 
				get 
				{
					return (string)values[Domain_COL];
				}
			}

			/// <summary>
			/// User's full name.
			/// </summary>
			public string FullName
			{ 
				get 
				{
					return (string)values[FullName_COL];
				}
			}

			/// <summary>
			/// Contains an empty string.
			/// </summary>
			public string InstallDate
			{ 
				get 
				{
					return (string)values[InstallDate_COL];
				}
			}

			/// <summary>
			/// If True, the account is local to the computer.
			/// </summary>
			public bool LocalAccount
			{ 
				get 
				{
					// Same bool unboxing rule as Disabled, applied to the LocalAccount entry.
					return (bool)values[LocalAccount_COL];
				}
			}

			/// <summary>
			/// If True, the account is locked out.
			/// </summary>
			public bool Lockout
			{ 
				get 
				{
					return (bool)values[Lockout_COL];
				}
			}

			/// <summary>
			/// Specifies the name of the account. 
			/// For best results, set the Caption property value to an account name.
			/// </summary>
			public string Name
			{ 
				get 
				{
					// Returns the stored Name value, or throws KeyNotFoundException when Name was
					// not in the field list.
					return (string)values[Name_COL];
				}
			}

			/// <summary>
			/// If True, the password may be changed.
			/// </summary>
			public bool PasswordChangeable
			{ 
				get 
				{
					return (bool)values[PasswordChangeable_COL];
				}
			}

			/// <summary>
			/// If True, the password does not expire.
			/// </summary>
			public bool PasswordExpires
			{ 
				get 
				{
					return (bool)values[PasswordExpires_COL];
				}
			}

			/// <summary>
			/// If True, a password is required.
			/// </summary>
			public bool PasswordRequired
			{ 
				get 
				{
					// Same bool unboxing rule; reading it without PasswordRequired selected throws
					// KeyNotFoundException.
					return (bool)values[PasswordRequired_COL];
				}
			}

			/// <summary>
			/// Security identifier of a Win32 account (user or group) when SIDType has any of these values: 1, 2, 4 or 5.
			/// </summary>
			public string SID
			{ 
				get 
				{
					return (string)values[SID_COL];
				}
			}

			/// <summary>
			/// Type of SID. Only accounts with9 a SID have a SIDType: 1 = SID User, 2 = SID Group, 4 = SID Alias, 5 = SID WellKnownGroup.
			/// </summary>
			public byte SIDType
			{ 
				get 
				{
					// Needs an exact boxed byte; for example a boxed int holding 1 throws
					// InvalidCastException.
					return (byte)values[SIDType_COL];
				}
			}

			/// <summary>
			/// Current status of the object. Various operational and nonoperational statuses can be defined. Operational statuses are "OK," "Degraded," 
			/// and "Pred Fail" (an element, such as a SMART-enabled hard disk drive, might be functioning properly but predicting a failure in the near future). Nonoperational statuses are "Error," "Starting," "Stopping," and "Service." The latter, "Service," could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither "OK" nor in one of the other states.
			/// </summary>
			public string Status
			{ 
				get 
				{
					// Returns the stored status text as copied, with no check against the listed
					// status values.
					return (string)values[Status_COL];
				}
			}
		}

		/// <summary>
		/// WMI variables and methods that facilitate accessing Win32_Account
		/// </summary>
		public partial class Win32_Account_MOW 
		{
			/// <summary>
			/// '*' - selects all fields/columns/properties
			/// </summary>
			public static string FIELDS_ALL = "*";
			/// <summary>
			/// keeps the same value for null 'where' clauses (overloaded methods) - no where condition
			/// </summary>
			public static string NO_WHERE = null;

			/// <summary>
			/// WMI table name used in 'select' queries
			/// </summary>
			public static string WMI_TABLE = "Win32_Account";



		}
		#endregion



		#region Win32_Group
		/// <summary>
		/// The Win32_Group WMI class represents a workstation, server, 
		/// or domain group account for a Windows NTLM operating system 
		/// that is running with either Windows Domains or NetUser application 
		/// programming interface. Only one Group instance is present at a time 
		/// for each object that represents a NetUser application programming 
		/// interface, UAS group information level type.
		/// For more information about Groups, see the Platform SDK documentation.
		/// </summary>
		public partial class Win32_Group_MOW : IWMI_MOW
		{
			#region fields (used for setting values)
			/// <summary>
			/// Description of the object.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Description_COL =  "Description";
			/// <summary>
			/// Name of the domain to which the account belongs.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Domain_COL =  "Domain";
			/// <summary>
			/// Contains an empty string.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string InstallDate_COL =  "InstallDate";
			/// <summary>
			/// If True, the account is local to the computer.
			/// Data type: bool
			/// Access type: Read-only
			/// </summary>
			public const string LocalAccount_COL =  "LocalAccount";
			/// <summary>
			/// Descriptive name of the Group object.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string Name_COL =  "Name";
			/// <summary>
			/// Security identifier of a Win32 account (user or group) when SIDType has any of these values: 1, 2, 4 or 5.
			/// Data type: string
			/// Access type: Read-only
			/// </summary>
			public const string SID_COL =  "SID";
			/// <summary>
			/// Type of SID. Only accounts with9 a SID have a SIDType: 1 = SID User, 2 = SID Group, 4 = SID Alias, 5 = SID WellKnownGroup.
			/// Data type: uint8
			/// Access type: Read-only
			/// </summary>
			public const string SIDType_COL =  "SIDType";
			/// <summary>
			/// Current status of the object. Various operational and nonoperational statuses can be defined. Operational statuses are "OK," "Degraded," 
			/// and "Pred Fail" (an element, such as a SMART-enabled hard disk drive, might be functioning properly but predicting a failure in the near future). Nonoperational statuses are "Error," "Starting," "Stopping," and "Service." The latter, "Service," could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither "OK" nor in one of the other states.
			/// Data type: string
			/// Access type: Read-only
			/// Value Map: "OK", "Error", "Degraded", "Unknown", "Pred Fail", "Starting", "Stopping", "Service"
			/// </summary>
			public const string Status_COL =  "Status";
			#endregion

			/// <summary>
			/// Lazily creates the group wrapper's dictionary on first store or read, like the
			/// account wrapper.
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
			/// Set only by the constructor from the source object's ToString text.
			/// </summary>
			public string ManagementObjectInfo
			{
				get
				{
					return _managementObjectInfo;
				}
			}

			#region Internal vars
			private Dictionary<string, object> _values = null;
			private string _managementObjectInfo = null;
			#endregion
			
			/// <summary>
			/// Copies up to eight group properties; for example "Name, SID" copies two, and null or
			/// "*" copies all eight.
			/// </summary>
			public Win32_Group_MOW(string fields, ManagementObject managementObject)
			{
				// remember key info
				_managementObjectInfo = managementObject.ToString();

                // parse the list of fields to fill
				string[] fieldsArr = new string[0];
				// Only null or an exact "*" means all fields; anything else, including an empty
				// string, goes through the split.
				if (fields != null && string.Compare(fields, "*", true) != 0)
				{
					List<string> fieldsList = new List<string>();
					string[] tmpFieldsArr = fields.Split(',');
					foreach (string fieldName in tmpFieldsArr)
					{
						// Trimmed names are matched case-sensitively against the column names
						// below.
						fieldsList.Add(fieldName.Trim());
					}
					fieldsArr = fieldsList.ToArray();
				}

				// Description
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Description_COL))
				{
					// Each block copies its property when the array is empty or holds its exact
					// name; later reads of unselected names throw KeyNotFoundException.
					values[Description_COL] = managementObject[Description_COL];
				}
				// Domain
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Domain_COL))
				{
					values[Domain_COL] = managementObject[Domain_COL];
				}
				// InstallDate
				if(fieldsArr.Length == 0 || fieldsArr.Contains(InstallDate_COL))
				{
					values[InstallDate_COL] = managementObject[InstallDate_COL];
				}
				// LocalAccount
				if(fieldsArr.Length == 0 || fieldsArr.Contains(LocalAccount_COL))
				{
					values[LocalAccount_COL] = managementObject[LocalAccount_COL];
				}
				// Name
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Name_COL))
				{
					// Name is copied only on an exact match, so "name" in the field list copies
					// nothing here.
					values[Name_COL] = managementObject[Name_COL];
				}
				// SID
				if(fieldsArr.Length == 0 || fieldsArr.Contains(SID_COL))
				{
					values[SID_COL] = managementObject[SID_COL];
				}
				// SIDType
				if(fieldsArr.Length == 0 || fieldsArr.Contains(SIDType_COL))
				{
					// Stored as returned; the SIDType getter unboxes it to byte and throws if the
					// boxed type differs.
					values[SIDType_COL] = managementObject[SIDType_COL];
				}
				// Status
				if(fieldsArr.Length == 0 || fieldsArr.Contains(Status_COL))
				{
					// The group wrapper stops after Status.
					values[Status_COL] = managementObject[Status_COL];
				}
			}

			/// <summary>
			/// Description of the object.
			/// </summary>
			public string Description
			{ 
				get 
				{
					return (string)values[Description_COL];
				}
			}

			/// <summary>
			/// Name of the domain to which the account belongs.
			/// </summary>
			public string Domain
			{ 
				get 
				{
					return (string)values[Domain_COL];
				}
			}

			/// <summary>
			/// Contains an empty string.
			/// </summary>
			public string InstallDate
			{ 
				get 
				{
					return (string)values[InstallDate_COL];
				}
			}

			/// <summary>
			/// If True, the account is local to the computer.
			/// </summary>
			public bool LocalAccount
			{ 
				get 
				{
					// Unboxes to bool; a stored null throws NullReferenceException.
					return (bool)values[LocalAccount_COL];
				}
			}

			/// <summary>
			/// Descriptive name of the Group object.
			/// </summary>
			public string Name
			{ 
				get 
				{
					return (string)values[Name_COL];
				}
			}

			/// <summary>
			/// Security identifier of a Win32 account (user or group) when SIDType has any of these values: 1, 2, 4 or 5.
			/// </summary>
			public string SID
			{ 
				get 
				{
					return (string)values[SID_COL];
				}
			}

			/// <summary>
			/// Type of SID. Only accounts with9 a SID have a SIDType: 1 = SID User, 2 = SID Group, 4 = SID Alias, 5 = SID WellKnownGroup.
			/// </summary>
			public byte SIDType
			{ 
				get 
				{
					// Requires a boxed byte in the dictionary, otherwise InvalidCastException.
					return (byte)values[SIDType_COL];
				}
			}

			/// <summary>
			/// Current status of the object. Various operational and nonoperational statuses can be defined. Operational statuses are "OK," "Degraded," 
			/// and "Pred Fail" (an element, such as a SMART-enabled hard disk drive, might be functioning properly but predicting a failure in the near future). Nonoperational statuses are "Error," "Starting," "Stopping," and "Service." The latter, "Service," could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither "OK" nor in one of the other states.
			/// </summary>
			public string Status
			{ 
				get 
				{
					// Returns the stored status text, or throws KeyNotFoundException if Status was
					// not selected.
					return (string)values[Status_COL];
				}
			}
		}

		/// <summary>
		/// WMI variables and methods that facilitate accessing Win32_Group
		/// </summary>
		public partial class Win32_Group_MOW 
		{
			/// <summary>
			/// '*' - selects all fields/columns/properties
			/// </summary>
			public static string FIELDS_ALL = "*";
			/// <summary>
			/// keeps the same value for null 'where' clauses (overloaded methods) - no where condition
			/// </summary>
			public static string NO_WHERE = null;

			/// <summary>
			/// WMI table name used in 'select' queries
			/// </summary>
			public static string WMI_TABLE = "Win32_Group";



		}
		#endregion



	}
	#endregion
}
