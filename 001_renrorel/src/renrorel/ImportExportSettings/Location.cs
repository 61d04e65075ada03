/*
 * Serializable record of a machine, a location name and credentials, with each value kept exactly
 * as it is assigned.
 */
using System;

namespace renrorel.ImportExportSettings
{
    [Serializable]
    public class Location
    {
        private string m_machineName;
        private string m_locationName;
        private string m_userName;
        private string m_password;
        private bool m_useWinAuth;

        /// <summary>
        /// A new location uses Windows authentication; the machine, location, user name and
        /// password stay null until they are set.
        /// </summary>
        public Location()
        {
            UseWinAuth = true;
        }

        #region Properties
        public string MachineName
        {
            get { return m_machineName; }
            set { m_machineName = value; }
        }
        public string LocationName
        {
            get { return m_locationName; }
            set 
            {
                m_locationName = value;
            }
        }
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }
        public bool UseWinAuth
        {
            get { return m_useWinAuth; }
            set { m_useWinAuth = value; }
        }
        #endregion
    }
}
