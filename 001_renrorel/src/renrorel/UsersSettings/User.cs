/*
 * Mutable data record for a user: identity, group ids, contact details, working hours,
 * notification choices, rights, password and daily digest settings. Each property is a plain
 * get/set over its backing field, with no validation. The empty constructor assigns nothing, so
 * until set, Id is Guid.Empty, strings and GroupsIds are null, flags are false, Rights is 0 and
 * DailyDigestSendTime is DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace renrorel.UsersSettings
{
    public class User
    {
        public User()
        {
        }

        private Guid m_id;
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        
        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// Unlike JobFilter.Logs, this list is not pre-created, so callers must assign one before
        /// adding ids.
        /// </summary>
        private List<Guid> m_groupsIds;
        public List<Guid> GroupsIds
        {
            get { return m_groupsIds; }
            set { m_groupsIds = value; }
        }
        private string m_description;
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        private string m_emailAddress;
        public string EmailAddress
        {
            get { return m_emailAddress; }
            set { m_emailAddress = value; }
        }
        private string m_mobileNumber;
        public string MobileNumber
        {
            get { return m_mobileNumber; }
            set { m_mobileNumber = value; }
        }
        private string m_networkMessage;
        public string NetworkMessage
        {
            get { return m_networkMessage; }
            set { m_networkMessage = value; }
        }
        /// <summary>
        /// Free text whose format this class does not define; the flags below are not checked
        /// against it.
        /// </summary>
        private string m_workingHours;
        public string WorkingHours
        {
            get { return m_workingHours; }
            set { m_workingHours = value; }
        }
        /// <summary>
        /// Email, net send and SMS each have one flag for inside working hours and one for outside;
        /// all six are independent, so any combination can be stored.
        /// </summary>
        private bool m_sendEmailWorkingHours;
        public bool SendEmailWorkingHours
        {
            get { return m_sendEmailWorkingHours; }
            set { m_sendEmailWorkingHours = value; }
        }
        private bool m_sendEmailNotWorkingHours;
        public bool SendEmailNotWorkingHours
        {
            get { return m_sendEmailNotWorkingHours; }
            set { m_sendEmailNotWorkingHours = value; }
        }
        private bool m_netSendWorkingHours;
        public bool NetSendWorkingHours
        {
            get { return m_netSendWorkingHours; }
            set { m_netSendWorkingHours = value; }
        }
        private bool m_netSendNotWorkingHours;
        public bool NetSendNotWorkingHours
        {
            get { return m_netSendNotWorkingHours; }
            set { m_netSendNotWorkingHours = value; }
        }
        private bool m_sendSMSWorkingHours;
        public bool SendSMSWorkingHours
        {
            get { return m_sendSMSWorkingHours; }
            set { m_sendSMSWorkingHours = value; }
        }
        private bool m_sendSMSNotWorkingHours;
        public bool SendSMSNotWorkingHours
        {
            get { return m_sendSMSNotWorkingHours; }
            set { m_sendSMSNotWorkingHours = value; }
        }

        /// <summary>
        /// Stored as a plain int; no meaning of its values is defined here.
        /// </summary>
        private int m_rights;
        public int Rights
        {
            get { return m_rights; }
            set { m_rights = value; }
        }

        private string m_password;
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        private bool m_receivesDailyDigests;
        public bool ReceivesDailyDigests
        {
            get { return m_receivesDailyDigests; }
            set { m_receivesDailyDigests = value; }
        }

        /// <summary>
        /// Only the DateTime is kept; nothing here ties it to ReceivesDailyDigests being true.
        /// </summary>
        private DateTime m_dailyDigestSendTime;
        public DateTime DailyDigestSendTime
        {
            get { return m_dailyDigestSendTime; }
            set { m_dailyDigestSendTime = value; }
        }
    }
}
