/*
 * Holds the settings for one group of computers: collection options for several log sources,
 * credentials, scan schedule, checks and sync details. Most properties simply read and write a
 * backing field. UserName and Password pass values through Encrypter, so their fields hold the
 * encrypted form, while InternalUserName and InternalPassword expose that stored form directly.
 * NextScan is not kept in the object at all: it is loaded from and saved to the stats store behind
 * GroupStatsMgr, keyed by Name, while Config.Mutex is held. SyncFileName is built from
 * Config.DataFolder_OperationalSync and Name on its first read and is then cached.
 */
using System;
using System.Collections.Generic;

using renrorel;
using renrorel.GroupStats;

using EncryptionModule;

namespace renrorel.ComputersSettings
{
    public partial class ComputerGroupInfo
    {

		private bool m_w3cProcessSubdirs;
		private int m_syslogParseSchema;
		private int m_textLogParseSchema;
		private bool m_windowsWriteExtTags;
        /// <summary>
        /// The constructor does not create this list, so Checks stays null until something assigns
        /// it.
        /// </summary>
        private List<string> m_checks;

		private string m_syncFileName;
		private int m_syncType;
		
		private string m_domainName;

		private int m_domainSyncType;

		private Guid m_id;
		private string m_name;
		private string m_description;
		private bool m_enabled;
		private int m_scanFrequency;
        private List<Guid> m_profiles;
        private string m_normalOperationTime;
        private string m_userName;
		/// <summary>
		/// Both credential fields hold what Encrypter.Encrypt returned, either through UserName and
		/// Password or copied in raw through InternalUserName and InternalPassword.
		/// </summary>
		private string m_password;
        private List<string> m_w3cFolders; 
		private bool m_w3cArchiveAll; 
		private bool m_w3cPurgeEvents; 
		private bool m_syslogProcessEvents; 
		private bool m_syslogArchiveAll;
        private List<Guid> m_windowsEventsLogs; 
		private bool m_windowsPurgeEvents;
		private bool m_windowsArchiveAllEvents;

		private bool m_SNMPTrapsProcessEvents;
		private bool m_SNMPTrapsArchiveAll;
		private bool m_SNMPTrapsDecodeMessages;
		private string m_SNMPTrapsDecodePassword;

		private bool m_windowsVistaSubscription;

		private bool m_syslogDecodeMBCS;
		private int m_syslogCodePage;

		private bool m_isServer;

		private bool m_checksEnabled;

		private bool m_auditThresholdEnabled;
		private int m_auditThresholdInterval;

        /// <summary>
        /// Only Profiles, W3CFolders and WindowsEventsLogs start as empty lists; Checks and every
        /// string field start as null.
        /// </summary>
        public ComputerGroupInfo()
        {
            m_profiles = new List<Guid>();
            m_w3cFolders = new List<string>();
            m_windowsEventsLogs = new List<Guid>();
        }

        /// <summary>
        /// The value lives in the shared name-to-date map from GroupStatsMgr, not in this object,
        /// so every read and write goes to that store.
        /// </summary>
        public DateTime NextScan
        {
            get
            {
                LANDETROLog.LogInfo("Getting next scan date.");
                // A group without a name has no key in the map, so it gets the current UTC time
                // and the store is never touched.
                if (this.Name == null)
                    return DateTime.UtcNow;
                DateTime retVal = DateTime.UtcNow;
                // Config.Mutex is held across the whole load, modify and save of the map, so the
                // entry written here is not lost to another writer doing the same cycle.
                Config.Mutex.WaitOne();
                try
                {
                    try
                    {
                        GroupStatsMgr groupStatsMgr = new GroupStatsMgr();
                        Dictionary<string, DateTime> groupStats = groupStatsMgr.GetGroupInfos();
                        if (!groupStats.ContainsKey(this.Name))
                        {
                            // The first read for an unknown group records the current time and
                            // returns it. For example, group "A" with no entry gets A = now saved,
                            // and a later read returns that stored value.
                            groupStats[Name] = DateTime.UtcNow;
                            groupStatsMgr.SetGroupInfos(groupStats);
                        }
                        else
                        {
                            retVal = groupStats[Name];
                        }
                    }
                    catch (Exception e)
                    {
                        // On any error the result stays at the current UTC time set before the
                        // lookup.
                        LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
                // This line is outside both try blocks and the inner catch takes every Exception,
                // so the mutex is released even when loading or saving the stats fails.
                Config.Mutex.Release();
                return retVal;
            }
            set
            {
                LANDETROLog.LogInfo("Setting next scan date.");
                Config.Mutex.WaitOne();
                try
                {
                    try
                    {
                        GroupStatsMgr groupStatsMgr = new GroupStatsMgr();
                        Dictionary<string, DateTime> groupStats = groupStatsMgr.GetGroupInfos();
                        // This adds the entry or overwrites it, then saves the whole map back. A
                        // null Name makes the dictionary indexer throw ArgumentNullException,
                        // which the inner catch logs.
                        groupStats[Name] = value;
                        groupStatsMgr.SetGroupInfos(groupStats);
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
                Config.Mutex.Release();
            }
        }

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public Boolean Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public Int32 ScanFrequency
        {
            get { return m_scanFrequency; }
            set { m_scanFrequency = value; }
        }

        public List<Guid> Profiles
        {
            get { return m_profiles; }
            set { m_profiles = value; }
        }

        public String NormalOperationTime
        {
            get { return m_normalOperationTime; }
            set { m_normalOperationTime = value; }
        }

        /// <summary>
        /// Every read decrypts the stored field and every write encrypts the new value, so
        /// m_userName never holds the plain value.
        /// </summary>
        public String UserName {
	        get{
		        String returnStr = Encrypter.Decrypt(this.m_userName);
		        return returnStr;
	        }
 
	        set{
		        string encrypt = Encrypter.Encrypt(value);
		        this.m_userName = encrypt;
	        }
        }

    /// <summary>
    /// Works like UserName: the field keeps the encrypted text and each read decrypts it again.
    /// </summary>
    public String Password {
	    get{
		    string returnStr = Encrypter.Decrypt(this.m_password);
		    return returnStr;
	    }
 
	    set{
		    string encrypt = Encrypter.Encrypt(value);
		    this.m_password = encrypt;
	    }
    }

    public List<String> W3CFolders
    {
        get { return m_w3cFolders; }
        set { m_w3cFolders = value; }
    }

    public Boolean W3cArchiveAll
    {
        get { return m_w3cArchiveAll; }
        set { m_w3cArchiveAll = value; }
    }

    public Boolean W3cProcessSubdirs
    {
        get { return m_w3cProcessSubdirs; }
        set { m_w3cProcessSubdirs = value; }
    }

    public Boolean W3cPurgeEvents
    {
        get { return m_w3cPurgeEvents; }
        set { m_w3cPurgeEvents = value; }
    }

    public Boolean SyslogProcessEvents
    {
        get { return m_syslogProcessEvents; }
        set { m_syslogProcessEvents = value; }
    }

    public Boolean SyslogArchiveAll
    {
        get { return m_syslogArchiveAll; }
        set { m_syslogArchiveAll = value; }
    }

    public Boolean SyslogDecodeMBCS
    {
        get { return m_syslogDecodeMBCS; }
        set { m_syslogDecodeMBCS = value; }
    }

    public Int32 SyslogCodePage
    {
        get { return m_syslogCodePage; }
        set { m_syslogCodePage = value; }
    }

	public int SyslogParseSchema
	{
		get { return m_syslogParseSchema; }
		set { m_syslogParseSchema = value; }
	}
	
	public int TextLogParseSchema
	{
		get { return m_textLogParseSchema; }
		set { m_textLogParseSchema = value; }
	}

    public List<Guid> WindowsEventsLogs
    {
        get { return m_windowsEventsLogs; }
        set { m_windowsEventsLogs = value; }
    }

    public Boolean WindowsPurgeEvents
    {
        get { return m_windowsPurgeEvents; }
        set { m_windowsPurgeEvents = value; }
    }

	public Boolean WindowsWriteExtTags
	{
		get { return m_windowsWriteExtTags; }
		set { m_windowsWriteExtTags= value; }
	}

	public Boolean WindowsArchiveAllEvents
	{
		get { return m_windowsArchiveAllEvents; }
		set { m_windowsArchiveAllEvents = value; }
	}

	public Boolean SNMPTrapsProcessEvents
	{
		get 
		{ 
		
			// Each read writes an info log entry with the current value.
			LANDETROLog.LogInfo("Group set to process snmp traps: {0}",m_SNMPTrapsProcessEvents);
			return m_SNMPTrapsProcessEvents; 

		}
		set { m_SNMPTrapsProcessEvents = value; }
	}

	public Boolean SNMPTrapsArchiveAll
	{
		get { return m_SNMPTrapsArchiveAll; }
		set { m_SNMPTrapsArchiveAll = value; }
	}

	/// <summary>
	/// Unlike Password, this value is stored and returned exactly as given, with no Encrypter call.
	/// </summary>
	public String SNMPTrapsDecodePassword
	{
		get { return m_SNMPTrapsDecodePassword; }
		set { m_SNMPTrapsDecodePassword = value; }
	}

	public Boolean SNMPTrapsDecodeMessages
	{
		get { return m_SNMPTrapsDecodeMessages; }
 		set { m_SNMPTrapsDecodeMessages = value; }
	}


    /// <summary>
    /// Lets code in this assembly copy the already encrypted credential without a decrypt and
    /// re-encrypt round trip.
    /// </summary>
    internal String InternalUserName {
	    get{
		    return this.m_userName;
	    }
 
	    set{
		    this.m_userName = value;
	    }
    }		

	internal String InternalPassword {
		get{
			return this.m_password;
		}
 
		set{
			this.m_password = value;
		}
	}

	public Boolean WindowsVistaSubscription
	{
		get { return m_windowsVistaSubscription; }
		set { m_windowsVistaSubscription= value; }
	}

	public Boolean IsServer
	{
		get { return m_isServer; }
		set { m_isServer = value; }
	}

	public Boolean ChecksEnabled
	{
		get { return m_checksEnabled; }
		set { m_checksEnabled = value; }
	}


	public Boolean AuditThresholdEnabled
	{
		get { return m_auditThresholdEnabled; }
		set { m_auditThresholdEnabled = value; }
	}

	public int AuditThresholdInterval
	{
		get { return m_auditThresholdInterval; }
		set { m_auditThresholdInterval = value; }
	}

    public List<string> Checks
    {
        get { return m_checks; }
         set { m_checks = value; }
    }
			
	public string DomainName
	{
		get { return m_domainName; }
		set { m_domainName= value; }
	}


	/// <summary>
	/// Backed by m_domainSyncType; the property name and the field name differ.
	/// </summary>
	public int DomainSyncFlags
	{
		get { return m_domainSyncType; }
		set { m_domainSyncType= value; }
	}


	/// <summary>
	/// Built only while the cache is null or empty. For example, with a sync folder of C:\data\sync
	/// and Name "Office" it gives C:\data\sync\Office.sync, and every backslash becomes the
	/// platform separator. The cached value does not follow later changes to Name, and a null Name
	/// gives just ".sync" in that folder.
	/// </summary>
	public string SyncFileName
	{
		get
		{
			if (String.IsNullOrEmpty(m_syncFileName))
			{
				m_syncFileName=(Config.DataFolder_OperationalSync + "\\" + Name + ".sync").Replace('\\', System.IO.Path.DirectorySeparatorChar);
				LANDETROLog.LogInfo("Sync file name is {0}",m_syncFileName);

			}

			return m_syncFileName;
		}
	}


	public int SyncType
	{
		get { return 3; }
		set { m_syncType= value; }
	}

    }
}
