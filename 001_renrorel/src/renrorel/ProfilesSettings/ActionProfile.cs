/*
 * Holds the settings of one action profile: an id, a name and an archive flag, then for e-mail,
 * net message and SMS a send flag paired with lists of user and group Guids, a run-file flag with
 * its path, an SNMP-trap flag and a default-profile marker. The constructor fills all six Guid
 * lists with empty lists, so a fresh profile returns no null list until a setter assigns one.
 * Every flag starts false, Id starts as Guid.Empty, and Name and RunFilePath start null. Each send
 * flag is stored apart from its lists, so setting a flag neither needs nor changes them.
 */
using System;
using System.Collections.Generic;

namespace renrorel.ProfilesSettings
{
    public class ActionProfile
    {
        /// <summary>
        /// Starts false; nothing in this class keeps it set on just one profile.
        /// </summary>
        private bool m_isDefaultProfile;

        private Guid m_id;
        private string m_name;
        private bool m_archive;

        private bool m_sendEmailNotification;                       
        private List<Guid> m_emailNotificationUsers;
        private List<Guid> m_emailNotificationGroups;

        private bool m_sendNetMessage;                        
        private List<Guid> m_netMessageUsers;
        private List<Guid> m_netMessageGroups;

        private bool m_sendSMSNotification;                       
        private List<Guid> m_smsMessageUsers;
        private List<Guid> m_smsMessageGroups;

        private bool m_runFile;
        private string m_runFilePath;

        private bool m_sendSNMPTrapsAlert;

        public ActionProfile()
        {
            this.m_emailNotificationGroups = new List<Guid>();
            this.m_emailNotificationUsers = new List<Guid>();

            this.m_netMessageGroups = new List<Guid>();
            this.m_netMessageUsers = new List<Guid>();

            this.m_smsMessageGroups = new List<Guid>();
            this.m_smsMessageUsers = new List<Guid>();
        }

        public Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

       
        public bool Archive
        {
            get
            {
                return m_archive;
            }
            set
            {
                m_archive = value;
            }
        }

        //Email Notification
        public bool SendEmailNotification
        {
            get
            {
                return m_sendEmailNotification;
            }
            set
            {
                m_sendEmailNotification = value;
            }
        }

        /// <summary>
        /// The getter hands out the stored list itself, so adding or removing Guids through it
        /// changes this profile directly; the setter keeps the passed reference rather than a copy,
        /// and it accepts null.
        /// </summary>
        public List<Guid> EmailNotificationUsers
        {
            get
            {
                return m_emailNotificationUsers;
            }
            set
            {
                m_emailNotificationUsers = value;
            }
        }

        /// <summary>
        /// Works like EmailNotificationUsers; users and groups are separate lists, so a Guid placed
        /// in both is kept twice.
        /// </summary>
        public List<Guid> EmailNotificationGroups
        {
            get
            {
                return m_emailNotificationGroups;
            }
            set
            {
                m_emailNotificationGroups = value;
            }
        }

        //Net message
        public bool SendNetMessage
        {
            get
            {
                return m_sendNetMessage;
            }
            set
            {
                m_sendNetMessage = value;
            }
        }

        /// <summary>
        /// Like the e-mail lists, this returns and stores the live list reference, and
        /// SendNetMessage is not checked against whether it is empty.
        /// </summary>
        public List<Guid> NetMessageUsers
        {
            get
            {
                return m_netMessageUsers;
            }
            set
            {
                m_netMessageUsers = value;
            }
        }

        public List<Guid> NetMessageGroups
        {
            get
            {
                return m_netMessageGroups;
            }
            set
            {
                m_netMessageGroups = value;
            }
        }

        //SMS Notification
        public bool SendSMSNotification
        {
            get
            {
                return m_sendSMSNotification;
            }
            set
            {
                m_sendSMSNotification = value;
            }
        }

        /// <summary>
        /// Returns and stores the live list; assigning null here replaces the empty list made in
        /// the constructor.
        /// </summary>
        public List<Guid> SmsMessageUsers
        {
            get
            {
                return m_smsMessageUsers;
            }
            set
            {
                m_smsMessageUsers = value;
            }
        }

        public List<Guid> SmsMessageGroups
        {
            get
            {
                return m_smsMessageGroups;
            }
            set
            {
                m_smsMessageGroups = value;
            }
        }

        //Run file
        public bool RunFile
        {
            get
            {
                return m_runFile;
            }
            set
            {
                m_runFile = value;
            }
        }

        /// <summary>
        /// Stays null until set and is not tied to RunFile: clearing RunFile leaves the path in
        /// place, and a path can be set while RunFile is false.
        /// </summary>
        public string RunFilePath
        {
            get
            {
                return m_runFilePath;
            }
            set
            {
                m_runFilePath = value;
            }
        }

        //Send Traps
        public bool SendSNMPTrapsAlert
        {
            get
            {
                return m_sendSNMPTrapsAlert;
            }
            set
            {
                m_sendSNMPTrapsAlert = value;
            }
        }

        public bool IsDefaultProfile
        {
            get
            {
                return m_isDefaultProfile;
            }
            set
            {
                m_isDefaultProfile = value;
            }
        }
    }
}
