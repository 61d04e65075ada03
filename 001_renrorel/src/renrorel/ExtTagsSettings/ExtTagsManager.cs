/*
 * Loads and saves the external tag list as XML in one fixed file under the data folder. Both
 * methods use the same path and the same XmlSerializer type, so what SaveExtTags writes can be
 * read back by LoadExtTags.
 */
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace renrorel.ExtTagsSettings
{
    /// <summary>
    /// Manages loading and saving external tags configuration
    /// </summary>
    public class ExtTagsManager
    {
        private string m_configFile;

        public ExtTagsManager()
        {
            // The path is built once at construction, so a change to Config.DataFolder made later
            // does not affect this instance.
            m_configFile = Config.DataFolder + "\\toolcfg_extTags.xml";
        }

        public List<ExtTagData> LoadExtTags()
        {
            // Opened before the try block: if the file is missing, the constructor throws and
            // nothing needs closing.
            StreamReader file = new StreamReader(m_configFile);
            List<ExtTagData> extTags;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<ExtTagData>));
                extTags = (List<ExtTagData>)xs.Deserialize(file);
            }
            finally
            {
                // The finally block closes the reader even when Deserialize throws on malformed
                // XML.
                file.Close();
            }

            return extTags;
        }

        public void SaveExtTags(List<ExtTagData> extTags)
        {
            // Creates the file or truncates an existing one, so the whole list is replaced on
            // every save.
            StreamWriter file = new StreamWriter(m_configFile);
            XmlSerializer xs = new XmlSerializer(typeof(List<ExtTagData>));
            xs.Serialize(file, extTags);
            file.Close();
        }
    }
}
