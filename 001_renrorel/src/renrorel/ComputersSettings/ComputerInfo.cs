/*
 * Holds the configuration of one monitored computer: identity, group, enabled state, profile ids,
 * credentials, per-source collection options (W3C folders, syslog, Windows event logs, SNMP
 * traps), checks, server role and audit threshold settings. Nearly every property is a plain field
 * accessor. The exceptions are the credentials and MachineFunctionalType. The credentials are kept
 * only in encrypted form and converted on each public read or write. MachineFunctionalType reads
 * and writes through ComputersInfo keyed by Id, so Id has to be set before that property is used.
 * HasNonEvtLogs derives a single answer from the per-source inherit and process flags.
 */
using System;
using System.Collections.Generic;
using EncryptionModule;
using NS = NSESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.ServiceState;

namespace renrorel.ComputersSettings
{
    /// <summary>
    /// Encapsulates computer related data.
    /// </summary>
    public partial class ComputerInfo
    {
        private bool m_w3cProcessSubdirs;

        private int                     m_syslogParseSchema;
        private int                     m_textLogParseSchema;
        private bool                    m_windowsWriteExtTags;

        /// <summary>
        /// Not created by the constructor, so Checks is null until a list is assigned, unlike
        /// Profiles, W3CFolders and WindowsEventsLogs.
        /// </summary>
        private List<string> m_checks;
        Guid m_id;
        string m_name;
        Guid m_groupId;
        bool m_enabled;
        List<Guid> m_profiles;
        bool m_inheritCredentials;
        /// <summary>
        /// m_userName and m_password hold the strings returned by Encrypter.Encrypt. The public
        /// UserName and Password properties convert them on each access, while InternalUserName and
        /// InternalPassword expose the stored strings unchanged.
        /// </summary>
        string m_userName;
        string m_password;

        //W3C
        List<string> m_w3cFolders;
        bool m_w3cArchiveAll;
        bool m_w3cPurgeEvents;
        bool m_w3cInheritSettings;

        //Syslog
        bool m_syslogProcessEvents;
        bool m_syslogArchiveAll;
        bool m_syslogInheritSettings;

        //Windows events log
        List<Guid> m_windowsEventsLogs;
        bool m_windowsPurgeEvents;
        bool m_windowsArchiveAllEvents;
        bool m_windowsEventsInheritSettings;

        //SNMP Traps.
        bool m_SNMPTrapsProcessEvents;
        bool m_SNMPTrapsArchiveAll;
        bool m_SNMPTrapsInheritSettings;
        bool m_SNMPTrapsDecodeMessages;
        string m_SNMPTrapsDecodePassword;

        bool m_windowsVistaSubscription;

        bool m_syslogDecodeMBCS;

        int m_syslogCodePage;

        bool m_isServer;

        bool m_checksEnabled;

        bool m_inheritChecks;

        bool m_inheritIsServer;

        /// <summary>
        /// Only a copy of the last value seen; MachineFunctionalType refreshes it from
        /// ComputersInfo on every read, so it is never the value of record.
        /// </summary>
        int m_machineFunctionalType;

        bool m_auditThresholdEnabled;

        int m_auditThresholdInterval;

        string m_description;

        /// <summary>
        /// Starts the three list properties empty so callers can add profile ids, W3C folders and
        /// event log ids straight away.
        /// </summary>
        public ComputerInfo()
        {
            m_profiles = new List<Guid>();
            m_w3cFolders = new List<string>();
            m_windowsEventsLogs = new List<Guid>();
        }

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public Guid GroupId
        {
            get { return m_groupId; }
            set { m_groupId = value; }
        }
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
        public List<Guid> Profiles
        {
            get { return m_profiles; }
            set { m_profiles = value; }
        }
        public bool InheritCredentials
        {
            get { return m_inheritCredentials; }
            set { m_inheritCredentials = value; }
        }
        public string UserName
        {
            get
            {
                // Decrypts on every read and caches no plaintext, so a value put in through
                // InternalUserName must already be in the form Encrypter.Decrypt accepts.
                string decrypted = Encrypter.Decrypt(m_userName);

                return decrypted;
            }
            set
            {
                // Only the encrypted result is kept; the plaintext passed in is not stored in this
                // object.
                string encrypted = Encrypter.Encrypt(value);

                m_userName = encrypted;
            }
        }
        public string Password
        {
            get
            {
                // Same scheme as UserName: decrypted on each read, encrypted on each write.
                string decrypted = Encrypter.Decrypt(m_password);

                return decrypted;
            }
            set
            {
                string encrypted = Encrypter.Encrypt(value);

                m_password = encrypted;
            }
        }
        public List<string> W3CFolders
        {
            get { return m_w3cFolders; }
            set { m_w3cFolders = value; }
        }

        public bool W3cProcessSubdirs
        {
            get { return m_w3cProcessSubdirs; }
            set { m_w3cProcessSubdirs = value; }
        }
        /// <summary>
        /// Used for W3C.
        /// </summary>
        public bool W3cArchiveAll
        {
            get { return m_w3cArchiveAll; }
            set { m_w3cArchiveAll = value; }
        }

        public bool W3cPurgeEvents
        {
            get { return m_w3cPurgeEvents; }
            set { m_w3cPurgeEvents = value; }
        }
        public bool W3CInheritSettings
        {
            get { return m_w3cInheritSettings; }
            set { m_w3cInheritSettings = value; }
        }
        public bool SyslogProcessEvents
        {
            get { return m_syslogProcessEvents; }
            set { m_syslogProcessEvents = value; }
        }
        public bool SyslogArchiveAll
        {
            get { return m_syslogArchiveAll; }
            set { m_syslogArchiveAll = value; }
        }
        public bool SyslogInheritSettings
        {
            get { return m_syslogInheritSettings; }
            set { m_syslogInheritSettings = value; }
        }

        public bool SyslogDecodeMBCS
        {
            get { return m_syslogDecodeMBCS; }
            set { m_syslogDecodeMBCS = value; }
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
        public int SyslogCodePage
        {
            get { return m_syslogCodePage; }
            set { m_syslogCodePage = value; }
        }
        public List<Guid> WindowsEventsLogs
        {
            get { return m_windowsEventsLogs; }
            set { m_windowsEventsLogs = value; }
        }
        public bool WindowsPurgeEvents
        {
            get { return m_windowsPurgeEvents; }
            set { m_windowsPurgeEvents = value; }
        }
        public bool WindowsWriteExtTags
        {
            get { return m_windowsWriteExtTags; }
            set { m_windowsWriteExtTags = value; }
        }
        public bool WindowsArchiveAllEvents
        {
            get { return m_windowsArchiveAllEvents; }
            set { m_windowsArchiveAllEvents = value; }
        }
        public bool WindowsEventsInheritSettings
        {
            get { return m_windowsEventsInheritSettings; }
            set { m_windowsEventsInheritSettings = value; }
        }
        public bool SNMPTrapsProcessEvents
        {
            get { return m_SNMPTrapsProcessEvents; }
            set { m_SNMPTrapsProcessEvents = value; }
        }
        public bool SNMPTrapsArchiveAll
        {
            get { return m_SNMPTrapsArchiveAll; }
            set { m_SNMPTrapsArchiveAll = value; }
        }
        public bool SNMPTrapsInheritSettings
        {
            get { return m_SNMPTrapsInheritSettings; }
            set { m_SNMPTrapsInheritSettings = value; }
        }
        /// <summary>
        /// Stored and returned as given, without the Encrypter calls used by UserName and Password.
        /// </summary>
        public string SNMPTrapsDecodePassword
        {
            get { return m_SNMPTrapsDecodePassword; }
            set { m_SNMPTrapsDecodePassword = value; }
        }
        public bool SNMPTrapsDecodeMessages
        {
            get { return m_SNMPTrapsDecodeMessages; }
            set { m_SNMPTrapsDecodeMessages = value; }
        }
        
        /// <summary>
        /// Bypasses Encrypt and Decrypt, so copying InternalUserName and InternalPassword from one
        /// ComputerInfo to another moves the credentials as stored, with no decrypt and re-encrypt
        /// round trip.
        /// </summary>
        internal string InternalUserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }
        internal string InternalPassword
        {
            get { return m_password; }
            set { m_password = value; }
        }
        public bool WindowsVistaSubscription
        {
            get { return m_windowsVistaSubscription; }
            set { m_windowsVistaSubscription = value; }
        }

        public bool IsServer
        {
            get { return m_isServer; }
            set { m_isServer = value; }
        }

        public bool ChecksEnabled
        {
            get { return m_checksEnabled; }
            set { m_checksEnabled = value; }
        }

        public List<string> Checks
        {
            get { return m_checks; }
            set { m_checks = value; }
        }

        public bool InheritChecks
        {
            get { return m_inheritChecks; }
            set { m_inheritChecks = value; }
        }
       
        public bool AuditThresholdEnabled
        {
            get { return m_auditThresholdEnabled; }
            set { m_auditThresholdEnabled = value; }
        }

        public int AuditThresholdInterval
        {
            get { return m_auditThresholdInterval; }
            set { m_auditThresholdInterval = value; }
        }

        public bool InheritIsServer
        {
            get { return m_inheritIsServer; }
            set { m_inheritIsServer = value; }
        }

        public int MachineFunctionalType
        {
            get 
            {
                // Each read goes to ComputersInfo instead of returning the cached field, and the
                // field is then updated with what came back.
                m_machineFunctionalType = ComputersInfo.GetMachineFunctionalType(Id);
                 
                return m_machineFunctionalType; 
                
            }
            set 
            {
                m_machineFunctionalType = value;

                // The value is written through under the Id current at the time of the call, so
                // changing Id afterwards does not move the value to the new Id.
                ComputersInfo.SetMachineFunctionalType(Id, m_machineFunctionalType);
            }
        }

        /// <summary>
        /// Returns true when any of three sources has its inherit flag off and is active: W3C with
        /// at least one folder, syslog with processing on, or SNMP traps with processing on.
        /// Example: W3CInheritSettings true with two folders, SyslogInheritSettings false and
        /// SyslogProcessEvents true gives false at the W3C step, then true at the syslog step, so
        /// the result is true.
        /// </summary>
        public bool HasNonEvtLogs()
        {
            // Short-circuit evaluation means W3CFolders.Count is only read when W3CInheritSettings
            // is false; Windows event log settings play no part in the result.
            bool ret = !W3CInheritSettings && W3CFolders.Count > 0;
            ret = ret || (!SyslogInheritSettings && SyslogProcessEvents);
            ret = ret || (!SNMPTrapsInheritSettings && SNMPTrapsProcessEvents);

            return ret;
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }


    }
}
