/*
 * Groups nine AuditFlags, one per audit category, and turns them into a single string and back.
 * Pack joins each category's own packed text with ';' in a fixed order. Unpack splits on ';' and
 * feeds the pieces back in that same order, so the two methods must keep matching positions. Each
 * AuditFlags is created in the constructor and exposed through read-only properties, so callers
 * change flags in place rather than replacing them.
 */
using System;

namespace renrorel.ComputersSettings
{
    public class AuditPolicy
    {
        private AuditFlags m_accountLogon;
        private AuditFlags m_directoryServicesAccess;
        private AuditFlags m_accountManagement;
        private AuditFlags m_logonEvents;
        private AuditFlags m_objectAccess;
        private AuditFlags m_policyChange;
        private AuditFlags m_privilegeUse;
        private AuditFlags m_processTracking;
        private AuditFlags m_systemEvents;

        public AuditPolicy()
        {
            m_accountLogon = new AuditFlags();
            m_accountManagement = new AuditFlags();
            m_directoryServicesAccess = new AuditFlags();
            m_logonEvents = new AuditFlags();
            m_objectAccess = new AuditFlags();
            m_policyChange = new AuditFlags();
            m_privilegeUse = new AuditFlags();
            m_processTracking = new AuditFlags();
            m_systemEvents = new AuditFlags();
        }
        /// <summary>
        /// The order is AccountLogon, DirectoryServicesAccess, AccountManagement, LogonEvents,
        /// ObjectAccess, PolicyChange, PrivilegeUse, ProcessTracking, SystemEvents, with eight
        /// separators and none at the end.
        /// </summary>
        public string Pack()
        {
            string val = AccountLogon.Pack() + ";";
            val += DirectoryServicesAccess.Pack() + ";";
            val += AccountManagement.Pack() + ";";
            val += LogonEvents.Pack() + ";";
            val += ObjectAccess.Pack() + ";";
            val += PolicyChange.Pack() + ";";
            val += PrivilegeUse.Pack() + ";";
            val += ProcessTracking.Pack() + ";";
            val += SystemEvents.Pack();
            return val;
        }
        /// <summary>
        /// Needs at least nine ';'-separated parts: with fewer, an index such as vals[8] throws
        /// IndexOutOfRangeException, and extra parts are ignored. A packed AuditFlags value that
        /// contained ';' would shift every later position.
        /// </summary>
        public void Unpack(string packedPolicy)
        {
            string[] vals = packedPolicy.Split(new char[] { ';' });
            AccountLogon.Unpack(vals[0]);
            DirectoryServicesAccess.Unpack(vals[1]);
            AccountManagement.Unpack(vals[2]);
            LogonEvents.Unpack(vals[3]);
            ObjectAccess.Unpack(vals[4]);
            PolicyChange.Unpack(vals[5]);
            PrivilegeUse.Unpack(vals[6]);
            ProcessTracking.Unpack(vals[7]);
            SystemEvents.Unpack(vals[8]);
        }
        public AuditFlags AccountLogon
        {
            get { return m_accountLogon; }
        }
        public AuditFlags DirectoryServicesAccess
        {
            get { return m_directoryServicesAccess; }
        }
        public AuditFlags AccountManagement
        {
            get { return m_accountManagement; }
        }
        public AuditFlags LogonEvents
        {
            get { return m_logonEvents; }
        }
        public AuditFlags ObjectAccess
        {
            get { return m_objectAccess; }
        }
        public AuditFlags PolicyChange
        {
            get { return m_policyChange; }
        }
        public AuditFlags PrivilegeUse
        {
            get { return m_privilegeUse; }
        }
        public AuditFlags ProcessTracking
        {
            get { return m_processTracking; }
        }
        public AuditFlags SystemEvents
        {
            get { return m_systemEvents; }
        }

    }
}
