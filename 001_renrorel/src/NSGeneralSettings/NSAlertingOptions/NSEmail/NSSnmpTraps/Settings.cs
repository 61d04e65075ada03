/*
 * Exposes alerting settings as typed static properties, with one static class per settings node
 * and each node addressed by the dotted OBJECT_ID string passed to ConfigMgr.LocObj. Every
 * property goes through _DObj, which looks the node up again on each access. A getter checks Vals
 * for its key and, when the key is absent, stores the default before returning it, so the first
 * read of an unset key writes to the configuration object. Setters store the value under the same
 * key with no check. The same property names recur across classes, but each class reads a
 * different node, so Message on the Email and SMS variants are independent values.
 */
using renrorel;
using renrorel.ESMSettings.Data;
using System.Security.Cryptography;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSSnmpTraps
{
	public static class O_SnmpTraps
	{
		/// <summary>
		/// Key handed to ConfigMgr.LocObj; classes that share a short name in sibling namespaces
		/// differ only in this string, so it decides which stored node they read and write.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.Email.SnmpTraps";

/// <summary>
/// On the first read of a missing key an empty string is seeded into the node; every later read
/// returns whatever is stored under the key.
/// </summary>
public static string Subject
{ 
	get
	{
		string defVal = "";
		// Tests for the key's presence rather than its value, so a key that is already present is
		// never overwritten with the default.
		if( !_DObj.Vals.ContainsKey("Subject") )
		{
			_DObj["Subject"] = defVal;
		}
		// The cast needs a string or null in the store; a value of another type saved under this
		// key makes the getter throw.
		return (string)_DObj["Subject"];
	}
	set
	{
		_DObj["Subject"] = value;
	}
}

/// <summary>
/// Defaults to false on first read; the unboxing cast at the return needs a boxed bool, and a
/// stored null or any other type throws.
/// </summary>
public static bool HTMLFormat
{ 
	get
	{
		bool defVal = false;
		if( !_DObj.Vals.ContainsKey("HTMLFormat") )
		{
			_DObj["HTMLFormat"] = defVal;
		}
		return (bool)_DObj["HTMLFormat"];
	}
	set
	{
		_DObj["HTMLFormat"] = value;
	}
}

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		/// <summary>
		/// Not cached, so one getter call reaches LocObj two or three times (check, optional seed,
		/// read), and a value set through any other class using the same OBJECT_ID is seen on the
		/// next read.
		/// </summary>
		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSSqlAudit
{
	public static class O_SqlAudit
	{
		/// <summary>
		/// Same three properties as the SnmpTraps email class, stored under a separate node, so
		/// changing one never changes the other.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.Email.SqlAudit";

public static string Subject
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Subject") )
		{
			_DObj["Subject"] = defVal;
		}
		return (string)_DObj["Subject"];
	}
	set
	{
		_DObj["Subject"] = value;
	}
}

public static bool HTMLFormat
{ 
	get
	{
		bool defVal = false;
		if( !_DObj.Vals.ContainsKey("HTMLFormat") )
		{
			_DObj["HTMLFormat"] = defVal;
		}
		return (bool)_DObj["HTMLFormat"];
	}
	set
	{
		_DObj["HTMLFormat"] = value;
	}
}

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSOracleAudit
{
	public static class O_OracleAudit
	{
		/// <summary>
		/// The last of the Email variants; like the two before it, it carries Subject, HTMLFormat
		/// and Message.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.Email.OracleAudit";

public static string Subject
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Subject") )
		{
			_DObj["Subject"] = defVal;
		}
		return (string)_DObj["Subject"];
	}
	set
	{
		_DObj["Subject"] = value;
	}
}

public static bool HTMLFormat
{ 
	get
	{
		bool defVal = false;
		if( !_DObj.Vals.ContainsKey("HTMLFormat") )
		{
			_DObj["HTMLFormat"] = defVal;
		}
		return (bool)_DObj["HTMLFormat"];
	}
	set
	{
		_DObj["HTMLFormat"] = value;
	}
}

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork
{
	public static class O_Network
	{
		/// <summary>
		/// Declares no typed properties; this node is reachable only through _DObj, while the
		/// classes in the nested namespaces below use their own longer OBJECT_ID paths.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.Network";

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSWindows
{
	public static class O_Windows
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.Windows";

/// <summary>
/// The Network variants expose only Message, with no Subject or HTMLFormat.
/// </summary>
public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSSyslog
{
	public static class O_Syslog
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.Syslog";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSW3C
{
	public static class O_W3C
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.W3C";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSSnmpTraps
{
	public static class O_SnmpTraps
	{
		/// <summary>
		/// Shares its class name with the Email and SMS SnmpTraps classes; only the namespace and
		/// this path tell them apart.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.SnmpTraps";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSSqlAudit
{
	public static class O_SqlAudit
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.SqlAudit";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSNetwork.NSOracleAudit
{
	public static class O_OracleAudit
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.Network.OracleAudit";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS
{
	public static class O_SMS
	{
		/// <summary>
		/// Like O_Network, a node with no typed members of its own, reached only through _DObj.
		/// </summary>
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS";

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSWindows
{
	public static class O_Windows
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.Windows";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSSyslog
{
	public static class O_Syslog
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.Syslog";

/// <summary>
/// Seeds an empty string under Message for the SMS Syslog node on first read, independent of the
/// Network Syslog value.
/// </summary>
public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSW3C
{
	public static class O_W3C
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.W3C";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSSnmpTraps
{
	public static class O_SnmpTraps
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.SnmpTraps";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSSqlAudit
{
	public static class O_SqlAudit
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.SqlAudit";

/// <summary>
/// Reads and writes Message on the SMS SqlAudit node with the same seed-on-first-read rule as the
/// other classes.
/// </summary>
public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSOracleAudit
{
	public static class O_OracleAudit
	{
		private const string OBJECT_ID = "General Settings.Alerting Options.SMS.OracleAudit";

public static string Message
{ 
	get
	{
		string defVal = "";
		if( !_DObj.Vals.ContainsKey("Message") )
		{
			_DObj["Message"] = defVal;
		}
		return (string)_DObj["Message"];
	}
	set
	{
		_DObj["Message"] = value;
	}
}

		/// <summary>
		/// As in every class here, the node is fetched again on each access rather than held in a
		/// field.
		/// </summary>
		public static DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
	}
}
