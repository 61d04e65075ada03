/*
 * Reads and writes two lists, facility data and severity data, each as XML in its own file under
 * Config.DataFolder, through an XmlSerializer built for a List of that element type. Both file
 * paths are fixed when the manager is built, so a later change to Config.DataFolder does not move
 * them. Each load returns a fresh list and each save overwrites the whole file; nothing is cached
 * between calls.
 */
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace renrorel.SyslogInfo
{
    public class SyslogInfoManager
    {
        private string m_facilityFilePath;
        private string m_severityFilePath;

        public SyslogInfoManager()
        {
            this.m_facilityFilePath = Config.DataFolder + @"\toolcgf_facilityInfo.xml";
            this.m_severityFilePath = Config.DataFolder + @"\toolcgf_severityInfo.xml";
        }

        public List<FacilityData> LoadFacilityData()
        {
            StreamReader srFacility;
            XmlSerializer xsFacility;
            // The reader opens before the try, so a missing file throws here with nothing to
            // close; once the reader is open, the finally closes it even when Deserialize fails.
            srFacility = new StreamReader( this.m_facilityFilePath );
            List<FacilityData> list;
            try
            {
                xsFacility = new XmlSerializer( typeof( List<FacilityData> ) );
                list = (List<FacilityData>)xsFacility.Deserialize( srFacility );
            }
            finally
            {
                srFacility.Close();
            }
            return list;
        }

        public void SaveFacilityData( List<FacilityData> facilityData )
        {
            StreamWriter swFacility;
            XmlSerializer xsFacility;
            // The StreamWriter replaces any existing facility file, so the saved list becomes its
            // whole content.
            swFacility = new StreamWriter( this.m_facilityFilePath );
            xsFacility = new XmlSerializer( typeof( List<FacilityData> ) );
            xsFacility.Serialize( swFacility, facilityData );
            swFacility.Close();
        }

        public List<SeverityData> LoadSeverityData()
        {
            StreamReader srFacility;
            XmlSerializer xsFacility;
            // Same order as the facility load: opening fails before the try, and a failed
            // Deserialize still closes the reader.
            srFacility = new StreamReader( this.m_severityFilePath );
            List<SeverityData> list;
            try
            {
                xsFacility = new XmlSerializer( typeof( List<SeverityData> ) );
                list = (List<SeverityData>)xsFacility.Deserialize( srFacility );
            }
            finally
            {
                srFacility.Close();
            }
            return list;
        }

        public void SaveSeverityData( List<SeverityData> severityData )
        {
            StreamWriter swSeverity;
            XmlSerializer xsSeverity;
            swSeverity = new StreamWriter( this.m_severityFilePath );
            xsSeverity = new XmlSerializer( typeof( List<SeverityData> ) );
            xsSeverity.Serialize( swSeverity, severityData );
            swSeverity.Close();
        }
    }
}
