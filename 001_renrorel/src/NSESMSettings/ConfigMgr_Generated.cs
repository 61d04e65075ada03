/*
 * Exposes configuration values as typed static properties, with one static class per configuration
 * object, each found through renrorel.ConfigMgr.LocObj by a dotted ID. Every property getter looks
 * its key up in the object's Vals. When the key is absent, the getter first writes the hard-coded
 * default into the object and then reads it back, so merely reading a setting can add an entry.
 * Setters write the value through with no checks. The classes keep no state of their own, and each
 * access of _DObj calls LocObj again.
 */
using renrorel.ESMSettings.Data;

namespace NSESMSettings
{
	/// <summary>
	/// Root node: it exposes only its configuration object and declares no values of its own.
	/// </summary>
	public static class O_ESMSettings
	{
		/// <summary>
		/// Resolved on every access rather than cached, so it returns whatever LocObj currently
		/// yields for this ID.
		/// </summary>
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		/// <summary>
		/// The IDs of the nested classes extend this one with a dot and a further segment, for
		/// example this ID plus ".Advanced Settings".
		/// </summary>
		private const string OBJECT_ID = "ESM Settings";
	}
}

namespace NSESMSettings.NSAdvancedSettings
{
	public static class O_AdvancedSettings
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		/// <summary>
		/// Prefix of every ID below; like the root class, this class declares no values of its own.
		/// </summary>
		private const string OBJECT_ID = "ESM Settings.Advanced Settings";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSPerformance
{
	public static class O_Performance
	{
		/// <summary>
		/// Each property below calls _DObj two or three times per read, so LocObj runs that many
		/// times for a single get.
		/// </summary>
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		/// <summary>
		/// Worked example of the getter pattern used throughout: if Vals lacks "MinSleepTime", the
		/// getter stores 0 under that key and returns 0; once the setter has stored 7, later reads
		/// return 7 and the default is no longer used.
		/// </summary>
		public static int MinSleepTime
		{ 
			get
			{
				// retVal matters only when the key is missing; it is never returned directly.
				int retVal = 0;
				if (!_DObj.Vals.ContainsKey("MinSleepTime")) {
					 // The default is written before the read below so the read always finds the
					 // key, and it stays in the object afterwards.
					 _DObj["MinSleepTime"] = retVal;
				}
				// Reads back through the indexer instead of returning retVal, so a value already
				// present wins over the default.
				return (int)_DObj["MinSleepTime"];
			}
			set
			{
				// No range check: negative values, or a minimum above MaxSleepTime, are stored as
				// given.
				_DObj["MinSleepTime"] = value;
			}
			}
		public static int MaxSleepTime
		{ 
			get
			{
				// Default 20; nothing here ties it to MinSleepTime or CurrentSleepTime.
				int retVal = 20;
				if (!_DObj.Vals.ContainsKey("MaxSleepTime")) {
					 _DObj["MaxSleepTime"] = retVal;
				}
				return (int)_DObj["MaxSleepTime"];
			}
			set
			{
				_DObj["MaxSleepTime"] = value;
			}
			}
		public static int CurrentSleepTime
		{ 
			get
			{
				int retVal = 0;
				if (!_DObj.Vals.ContainsKey("CurrentSleepTime")) {
					 _DObj["CurrentSleepTime"] = retVal;
				}
				return (int)_DObj["CurrentSleepTime"];
			}
			set
			{
				_DObj["CurrentSleepTime"] = value;
			}
			}
		public static int WinW3CScannThreads
		{ 
			get
			{
				// Default 10. The key string is the lookup, so changing its spelling would leave
				// values already stored under the old key unread.
				int retVal = 10;
				if (!_DObj.Vals.ContainsKey("WinW3CScannThreads")) {
					 _DObj["WinW3CScannThreads"] = retVal;
				}
				return (int)_DObj["WinW3CScannThreads"];
			}
			set
			{
				_DObj["WinW3CScannThreads"] = value;
			}
			}
		public static int MaxWorkingSet
		{ 
			get
			{
				// Default is 1073741824, which is 2^30; as an int, this setting cannot exceed
				// 2147483647.
				int retVal = 1073741824;
				if (!_DObj.Vals.ContainsKey("MaxWorkingSet")) {
					 _DObj["MaxWorkingSet"] = retVal;
				}
				return (int)_DObj["MaxWorkingSet"];
			}
			set
			{
				_DObj["MaxWorkingSet"] = value;
			}
			}
		/// <summary>
		/// Last segment of the dotted path under Advanced Settings for this group of values.
		/// </summary>
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.Performance";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSEncryptionSettings
{
	public static class O_EncryptionSettings
	{
		/// <summary>
		/// Same pattern as above, applied to the encryption object; these values are stored and
		/// returned with no transformation in this class.
		/// </summary>
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		public static bool AnonymizeData
		{ 
			get
			{
				// Defaults to false, like Enable in the audit class.
				bool retVal = false;
				if (!_DObj.Vals.ContainsKey("AnonymizeData")) {
					 _DObj["AnonymizeData"] = retVal;
				}
				return (bool)_DObj["AnonymizeData"];
			}
			set
			{
				_DObj["AnonymizeData"] = value;
			}
			}
		public static string Password1
		{ 
			get
			{
				// Defaults to an empty string and is returned exactly as stored.
				string retVal = "";
				if (!_DObj.Vals.ContainsKey("Password1")) {
					 _DObj["Password1"] = retVal;
				}
				return (string)_DObj["Password1"];
			}
			set
			{
				_DObj["Password1"] = value;
			}
			}
		public static string Password2
		{ 
			get
			{
				string retVal = "";
				if (!_DObj.Vals.ContainsKey("Password2")) {
					 _DObj["Password2"] = retVal;
				}
				return (string)_DObj["Password2"];
			}
			set
			{
				_DObj["Password2"] = value;
			}
			}
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.Encryption Settings";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSAuditSettings
{
	public static class O_AuditSettings
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		public static bool Enable
		{ 
			get
			{
				bool retVal = false;
				if (!_DObj.Vals.ContainsKey("Enable")) {
					 _DObj["Enable"] = retVal;
				}
				return (bool)_DObj["Enable"];
			}
			set
			{
				_DObj["Enable"] = value;
			}
			}
		public static string Path
		{ 
			get
			{
				string retVal = "";
				if (!_DObj.Vals.ContainsKey("Path")) {
					 _DObj["Path"] = retVal;
				}
				return (string)_DObj["Path"];
			}
			set
			{
				_DObj["Path"] = value;
			}
			}
		public static string TFileName
		{ 
			get
			{
				// In this class only the file name has a non-empty default; Path starts empty.
				string retVal = @"esmopui.csv";
				if (!_DObj.Vals.ContainsKey("TFileName")) {
					 _DObj["TFileName"] = retVal;
				}
				return (string)_DObj["TFileName"];
			}
			set
			{
				_DObj["TFileName"] = value;
			}
			}
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.Audit Settings";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSAdvancedRequests
{
	public static class O_AdvancedRequests
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		public static string Link_Resellers
		{ 
			get
			{
				// The Link_ defaults are fixed address strings. Editing one here affects only
				// objects that do not yet hold the key, because a stored value takes precedence.
				string retVal = @"http://www.vendor.example/pages/resellers.asp";
				if (!_DObj.Vals.ContainsKey("Link_Resellers")) {
					 _DObj["Link_Resellers"] = retVal;
				}
				return (string)_DObj["Link_Resellers"];
			}
			set
			{
				_DObj["Link_Resellers"] = value;
			}
			}
		public static string Link_CallHome
		{ 
			get
			{
				string retVal = @"https://update.vendor.example/update/servicecheck.php";
				if (!_DObj.Vals.ContainsKey("Link_CallHome")) {
					 _DObj["Link_CallHome"] = retVal;
				}
				return (string)_DObj["Link_CallHome"];
			}
			set
			{
				_DObj["Link_CallHome"] = value;
			}
			}
		public static string Link_BuyNow
		{ 
			get
			{
				string retVal = @"https://www.vendor.example/link/entry.aspx";
				if (!_DObj.Vals.ContainsKey("Link_BuyNow")) {
					 _DObj["Link_BuyNow"] = retVal;
				}
				return (string)_DObj["Link_BuyNow"];
			}
			set
			{
				_DObj["Link_BuyNow"] = value;
			}
			}
		public static string Link_LandetroKey
		{ 
			get
			{
				string retVal = @"http://update.vendor.example/license/license.key";
				if (!_DObj.Vals.ContainsKey("Link_LandetroKey")) {
					 _DObj["Link_LandetroKey"] = retVal;
				}
				return (string)_DObj["Link_LandetroKey"];
			}
			set
			{
				_DObj["Link_LandetroKey"] = value;
			}
			}
		public static string ProductAcronym
		{ 
			get
			{
				// A plain text default, used only when the key is missing.
				string retVal = @"ESM";
				if (!_DObj.Vals.ContainsKey("ProductAcronym")) {
					 _DObj["ProductAcronym"] = retVal;
				}
				return (string)_DObj["ProductAcronym"];
			}
			set
			{
				_DObj["ProductAcronym"] = value;
			}
			}
		public static string Link_Register
		{ 
			get
			{
				string retVal = @"http://www.vendor.example/downloads/register.aspx?pid=esm";
				if (!_DObj.Vals.ContainsKey("Link_Register")) {
					 _DObj["Link_Register"] = retVal;
				}
				return (string)_DObj["Link_Register"];
			}
			set
			{
				_DObj["Link_Register"] = value;
			}
			}
		public static bool Enabled
		{ 
			get
			{
				// Defaults to true, whereas AnonymizeData and the audit Enable flag default to
				// false.
				bool retVal = true;
				if (!_DObj.Vals.ContainsKey("Enabled")) {
					 _DObj["Enabled"] = retVal;
				}
				return (bool)_DObj["Enabled"];
			}
			set
			{
				_DObj["Enabled"] = value;
			}
			}
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.Advanced requests";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSSyslogSettings
{
	public static class O_SyslogSettings
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		/// <summary>
		/// Keys in this class are lower camel case and differ from the property names; only the key
		/// strings are used for lookup. Port is held as the string "514", while TCPPort below is an
		/// int under a separate key.
		/// </summary>
		public static string Port
		{ 
			get
			{
				string retVal = "514";
				if (!_DObj.Vals.ContainsKey("port")) {
					 _DObj["port"] = retVal;
				}
				return (string)_DObj["port"];
			}
			set
			{
				_DObj["port"] = value;
			}
			}
		public static string Enabled
		{ 
			get
			{
				// A string flag with default "1", not a bool like TCPEnabled; the text is returned
				// unparsed.
				string retVal = "1";
				if (!_DObj.Vals.ContainsKey("enabled")) {
					 _DObj["enabled"] = retVal;
				}
				return (string)_DObj["enabled"];
			}
			set
			{
				_DObj["enabled"] = value;
			}
			}
		public static int TCPPort
		{ 
			get
			{
				int retVal = 514;
				if (!_DObj.Vals.ContainsKey("tcpPort")) {
					 _DObj["tcpPort"] = retVal;
				}
				return (int)_DObj["tcpPort"];
			}
			set
			{
				_DObj["tcpPort"] = value;
			}
			}
		public static bool TCPEnabled
		{ 
			get
			{
				bool retVal = true;
				if (!_DObj.Vals.ContainsKey("tcpEnabled")) {
					 _DObj["tcpEnabled"] = retVal;
				}
				return (bool)_DObj["tcpEnabled"];
			}
			set
			{
				_DObj["tcpEnabled"] = value;
			}
			}
		public static string EventsToProcess
		{ 
			get
			{
				// EventsToProcess, TimeOut, TimeToSleep and OverloadWarning are numbers held as
				// strings and returned without parsing. The setter accepts any string, including
				// non-numeric ones.
				string retVal = "30";
				if (!_DObj.Vals.ContainsKey("eventsToProcess")) {
					 _DObj["eventsToProcess"] = retVal;
				}
				return (string)_DObj["eventsToProcess"];
			}
			set
			{
				_DObj["eventsToProcess"] = value;
			}
			}
		public static string TimeOut
		{ 
			get
			{
				string retVal = "60000";
				if (!_DObj.Vals.ContainsKey("timeOut")) {
					 _DObj["timeOut"] = retVal;
				}
				return (string)_DObj["timeOut"];
			}
			set
			{
				_DObj["timeOut"] = value;
			}
			}
		public static string TimeToSleep
		{ 
			get
			{
				string retVal = "20";
				if (!_DObj.Vals.ContainsKey("timeToSleep")) {
					 _DObj["timeToSleep"] = retVal;
				}
				return (string)_DObj["timeToSleep"];
			}
			set
			{
				_DObj["timeToSleep"] = value;
			}
			}
		public static string OverloadWarning
		{ 
			get
			{
				string retVal = "2000";
				if (!_DObj.Vals.ContainsKey("overloadWarning")) {
					 _DObj["overloadWarning"] = retVal;
				}
				return (string)_DObj["overloadWarning"];
			}
			set
			{
				_DObj["overloadWarning"] = value;
			}
			}
		public static bool OverwriteMessage
		{ 
			get
			{
				bool retVal = false;
				if (!_DObj.Vals.ContainsKey("overwriteMessage")) {
					 _DObj["overwriteMessage"] = retVal;
				}
				return (bool)_DObj["overwriteMessage"];
			}
			set
			{
				_DObj["overwriteMessage"] = value;
			}
			}
		/// <summary>
		/// The last segment is "syslogConfiguration" rather than the class name, so the ID, not the
		/// namespace, decides which object is used.
		/// </summary>
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.syslogConfiguration";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings
{
	public static class O_SnmpTrapsSettings
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		/// <summary>
		/// Uses the same key names as the syslog class but under a different OBJECT_ID, so the two
		/// sets of values live in separate objects and do not collide.
		/// </summary>
		public static string Port
		{ 
			get
			{
				string retVal = "162";
				if (!_DObj.Vals.ContainsKey("port")) {
					 _DObj["port"] = retVal;
				}
				return (string)_DObj["port"];
			}
			set
			{
				_DObj["port"] = value;
			}
			}
		public static string Enabled
		{ 
			get
			{
				string retVal = "1";
				if (!_DObj.Vals.ContainsKey("enabled")) {
					 _DObj["enabled"] = retVal;
				}
				return (string)_DObj["enabled"];
			}
			set
			{
				_DObj["enabled"] = value;
			}
			}
		public static int TcpPort
		{ 
			get
			{
				int retVal = 162;
				if (!_DObj.Vals.ContainsKey("tcpPort")) {
					 _DObj["tcpPort"] = retVal;
				}
				return (int)_DObj["tcpPort"];
			}
			set
			{
				_DObj["tcpPort"] = value;
			}
			}
		public static bool TcpEnabled
		{ 
			get
			{
				bool retVal = true;
				if (!_DObj.Vals.ContainsKey("tcpEnabled")) {
					 _DObj["tcpEnabled"] = retVal;
				}
				return (bool)_DObj["tcpEnabled"];
			}
			set
			{
				_DObj["tcpEnabled"] = value;
			}
			}
		public static bool EnableUDPForwarding
		{ 
			get
			{
				// UDP and TCP forwarding each have their own flag, address and port; both flags
				// default to false and both ports to 162.
				bool retVal = false;
				if (!_DObj.Vals.ContainsKey("EnableUDPForwarding")) {
					 _DObj["EnableUDPForwarding"] = retVal;
				}
				return (bool)_DObj["EnableUDPForwarding"];
			}
			set
			{
				_DObj["EnableUDPForwarding"] = value;
			}
			}
		public static bool EnableTCPForwarding
		{ 
			get
			{
				bool retVal = false;
				if (!_DObj.Vals.ContainsKey("EnableTCPForwarding")) {
					 _DObj["EnableTCPForwarding"] = retVal;
				}
				return (bool)_DObj["EnableTCPForwarding"];
			}
			set
			{
				_DObj["EnableTCPForwarding"] = value;
			}
			}
		public static string UDPForwardAddress
		{ 
			get
			{
				// Empty default; the setter takes any string, with no address validation here.
				string retVal = "";
				if (!_DObj.Vals.ContainsKey("UDPForwardAddress")) {
					 _DObj["UDPForwardAddress"] = retVal;
				}
				return (string)_DObj["UDPForwardAddress"];
			}
			set
			{
				_DObj["UDPForwardAddress"] = value;
			}
			}
		public static string TCPForwardAddress
		{ 
			get
			{
				string retVal = "";
				if (!_DObj.Vals.ContainsKey("TCPForwardAddress")) {
					 _DObj["TCPForwardAddress"] = retVal;
				}
				return (string)_DObj["TCPForwardAddress"];
			}
			set
			{
				_DObj["TCPForwardAddress"] = value;
			}
			}
		public static int UDPForwardPort
		{ 
			get
			{
				int retVal = 162;
				if (!_DObj.Vals.ContainsKey("UDPForwardPort")) {
					 _DObj["UDPForwardPort"] = retVal;
				}
				return (int)_DObj["UDPForwardPort"];
			}
			set
			{
				_DObj["UDPForwardPort"] = value;
			}
			}
		public static int TCPForwardPort
		{ 
			get
			{
				int retVal = 162;
				if (!_DObj.Vals.ContainsKey("TCPForwardPort")) {
					 _DObj["TCPForwardPort"] = retVal;
				}
				return (int)_DObj["TCPForwardPort"];
			}
			set
			{
				_DObj["TCPForwardPort"] = value;
			}
			}
		public static string EventsToProcess
		{ 
			get
			{
				string retVal = "30";
				if (!_DObj.Vals.ContainsKey("eventsToProcess")) {
					 _DObj["eventsToProcess"] = retVal;
				}
				return (string)_DObj["eventsToProcess"];
			}
			set
			{
				_DObj["eventsToProcess"] = value;
			}
			}
		public static string TimeOut
		{ 
			get
			{
				string retVal = "60000";
				if (!_DObj.Vals.ContainsKey("timeOut")) {
					 _DObj["timeOut"] = retVal;
				}
				return (string)_DObj["timeOut"];
			}
			set
			{
				_DObj["timeOut"] = value;
			}
			}
		public static string TimeToSleep
		{ 
			get
			{
				string retVal = "20";
				if (!_DObj.Vals.ContainsKey("timeToSleep")) {
					 _DObj["timeToSleep"] = retVal;
				}
				return (string)_DObj["timeToSleep"];
			}
			set
			{
				_DObj["timeToSleep"] = value;
			}
			}
		public static string OverloadWarning
		{ 
			get
			{
				string retVal = "2000";
				if (!_DObj.Vals.ContainsKey("overloadWarning")) {
					 _DObj["overloadWarning"] = retVal;
				}
				return (string)_DObj["overloadWarning"];
			}
			set
			{
				_DObj["overloadWarning"] = value;
			}
			}
		/// <summary>
		/// Last segment "snmpTrapsConfiguration" likewise differs from the class name.
		/// </summary>
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.snmpTrapsConfiguration";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSComputers
{
	public static class O_Computers
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		public static string SortGroup
		{ 
			get
			{
				// Default is the string "0"; the value is not parsed here.
				string retVal = "0";
				if (!_DObj.Vals.ContainsKey("sortGroup")) {
					 _DObj["sortGroup"] = retVal;
				}
				return (string)_DObj["sortGroup"];
			}
			set
			{
				_DObj["sortGroup"] = value;
			}
			}
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.computers";
	}
}

namespace NSESMSettings.NSAdvancedSettings.NSComputers.NSGroupProperties
{
	/// <summary>
	/// The ID nests one level below O_Computers, so these values live in a separate object from
	/// SortGroup.
	/// </summary>
	public static class O_GroupProperties
	{
		public static DObj _DObj { get { return renrorel.ConfigMgr.LocObj(OBJECT_ID); } }
		public static bool Enabled
		{ 
			get
			{
				bool retVal = true;
				if (!_DObj.Vals.ContainsKey("enabled")) {
					 _DObj["enabled"] = retVal;
				}
				return (bool)_DObj["enabled"];
			}
			set
			{
				_DObj["enabled"] = value;
			}
			}
		public static int ScanFrequency
		{ 
			get
			{
				// Default 5; no unit or range is enforced here.
				int retVal = 5;
				if (!_DObj.Vals.ContainsKey("ScanFrequency")) {
					 _DObj["ScanFrequency"] = retVal;
				}
				return (int)_DObj["ScanFrequency"];
			}
			set
			{
				_DObj["ScanFrequency"] = value;
			}
			}
		public static string NormalOpTime
		{ 
			get
			{
				// The default is a comma-separated string with a trailing comma, which this class
				// stores and returns verbatim without parsing.
				string retVal = "1fe00,1fe00,1fe00,1fe00,1fe00,0,0,";
				if (!_DObj.Vals.ContainsKey("normalOpTime")) {
					 _DObj["normalOpTime"] = retVal;
				}
				return (string)_DObj["normalOpTime"];
			}
			set
			{
				_DObj["normalOpTime"] = value;
			}
			}
		private const string OBJECT_ID = "ESM Settings.Advanced Settings.computers.Group Properties";
	}
}
