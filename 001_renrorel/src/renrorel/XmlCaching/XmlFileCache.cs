using System;
using System.IO;
using System.Xml;
using renrorel.ChangeTracking;

namespace renrorel.XmlCaching
{
    public class XmlFileCache
    {
        XmlDocument m_document = null;
        string m_name;
        string m_fullFileName;
        bool m_isChanged = false;
        DateTime m_fileTimeStamp;

        /// <summary>
        /// Constructor with name of the file 
        /// </summary>
        public XmlFileCache(string fileName)
        {
            m_name = fileName;
            m_fullFileName = Config.DataFolder + @"\" + fileName;
            m_fileTimeStamp = File.GetLastWriteTime(m_fullFileName);
            m_document = null;
        }

        /// <summary>
        /// Gets the name of the xml file
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets/Sets the internal document. The file is loaded when not loaded yet or when it was altered
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                if (!FileLoaded || FileAltered)
                {
                    loadFile();
                }
                return m_document;
            }

            set
            {
                m_document = value;
                MarkAsChanged();
            }
        }

        public XmlNode MainNode
        {
            get { return Document.DocumentElement; }
        }
        /// <summary>
        /// Call this method to save and accept all pending changes
        /// </summary>
        public void CommitChanges()
        {
            try
            {
                //
                // Accept the change in document and notify about the change
                //
                if (IsChanged)
                {
                    saveFile();
                    ChangeInfoMgr.MarkAsChanged(Name, ChangeType.CfgFileAltered);
                }
                acceptChanges();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Call this method to mark the document as changed
        /// </summary>
        public void MarkAsChanged()
        {
            m_isChanged = true;
        }

        public bool FileLoaded
        {
            get { return (null != m_document); }
        }

        /// <summary>
        /// Check if the file was changed since the stored time stamp. If so the file will be reloaded when the
        /// document is accessed
        /// </summary>
        public bool FileAltered
        {
            get
            {
                Boolean ret;
                DateTime dt = ChangeInfoMgr.GetLastChangeDate(Name, ChangeType.CfgFileAltered);
                ret = (dt > m_fileTimeStamp);
                if (ret)
                {
                    m_fileTimeStamp = dt;
                }
                return ret;
            }
        }

        /// <summary>
        /// Check if the internal pending changes exists
        /// </summary>
        public bool IsChanged
        {
            get { return m_isChanged; }
            set { m_isChanged = value; }
        }

        /// <summary>
        /// retutn file time stamp
        /// </summary>
        public DateTime FileTimeStamp
        {
            get { return m_fileTimeStamp; }
        }

        /******************** private parts **************************/

        /// <summary>
        /// Reloads the <code>Document</code> from the file. Any pending document changes will be lost.
        /// </summary>
        private void loadFile()
        {
            try
            {
                m_document = new XmlDocument();
                m_document.XmlResolver = null;
                m_document.Load(m_fullFileName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Saves the document changes to disk.
        /// </summary>
        private void saveFile()
        {
            try
            {
                if (m_document != null)
                {
                    m_document.Save(m_fullFileName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Accepts the pending changes and time stamp internaly
        /// </summary>
        private void acceptChanges()
        {
            m_fileTimeStamp = ChangeInfoMgr.GetLastChangeDate(Name, ChangeType.CfgFileAltered);
            m_isChanged = false;
        }
    }
}
