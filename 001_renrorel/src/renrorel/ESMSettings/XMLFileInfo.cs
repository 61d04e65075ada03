/*
 * Serializable pair of a relative name and the XML text belonging to it; both start as null.
 */
using System;

namespace renrorel.ESMSettings
{
    [Serializable]
    public class XMLFileInfo
    {
        private string m_xmlData;

        public string RelativeName
        {
            get { return m_relativeName; }
            set { m_relativeName = value; }
        }

        public string XmlData
        {
            get { return m_xmlData; }
            set { m_xmlData = value; }
        }
        public XMLFileInfo()
        {

        }

        private string m_relativeName;
    }
}
