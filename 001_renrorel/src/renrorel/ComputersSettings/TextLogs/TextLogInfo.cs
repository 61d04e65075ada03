/*
 * Serializable description of a folder of text log files: the folder, how to authenticate,
 * optional credentials and the file masks that pick the files. Only the mask list is created in
 * the constructor, so it starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using renrorel.Common;

namespace renrorel.ComputersSettings.TextLogs
{
    [Serializable]
    public class TextLogInfo
    {
        private string m_folderName;
        /// <summary>
        /// Not set in the constructor, so it starts as the enum's default zero value.
        /// SQLServerInfo, by contrast, sets DefaultCredentials.
        /// </summary>
        private AuthType m_authType;
        private Credentials m_credentials;
        private List<string> m_fileMasks;

        public TextLogInfo()
        {
            m_fileMasks = new List<string>();
        }

        public string FolderName
        {
            get
            {
                return m_folderName;
            }
            set
            {
                m_folderName = value;
            }
        }
        public AuthType AuthType
        {
            get
            {
                return m_authType;
            }
            set
            {
                m_authType = value;
            }
        }
        public Credentials Credentials
        {
            get
            {
                return m_credentials;
            }
            set
            {
                m_credentials = value;
            }
        }
        public List<string> FileMasks
        {
            get
            {
                return m_fileMasks;
            }
            set
            {
                m_fileMasks = value;
            }
        }
    }
}
