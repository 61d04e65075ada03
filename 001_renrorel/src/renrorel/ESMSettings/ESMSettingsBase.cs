/*
 * Base for versioned settings classes. The XmlInclude attributes let XmlSerializer write and read
 * any of the five listed subclasses through a field typed as this base.
 */
using System;
using System.Xml.Serialization;

namespace renrorel.ESMSettings
{
    [Serializable]
    [XmlInclude(typeof(ESMSettings_701))]
    [XmlInclude(typeof(ESMSettings_711))]
    [XmlInclude(typeof(ESMSettings_700))]
    [XmlInclude(typeof(ESMSettings_702))]
    [XmlInclude(typeof(ESMSettings_710))]
    public class ESMSettingsBase
    {
        private string m_version;

        public ESMSettingsBase()
        { }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
    }
}
