/*
 * Stores a list of named SQL scripts as a single XML file under Config.DataFolder. SqlScriptData
 * is the name and text pair that XmlSerializer reads and writes. SqlScriptsManager loads or saves
 * the whole list at once, building a new serializer on each call.
 */
using System;
using System.Collections.Generic;
using renrorel.Common;
using System.Xml.Serialization;
using System.IO;

namespace renrorel.DbStructure
{
    [Serializable]
    public class SqlScriptData
    {
        private string m_name;
        /// <summary>
        /// XmlSerializer maps public read/write properties, so Name and Sql become the elements of
        /// each list item.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        private string m_sql;
        public string Sql
        {
            get { return m_sql; }
            set { m_sql = value; }
        }
    };

    public class SqlScriptsManager
    {
        private string m_configFile;

        public SqlScriptsManager()
        {
            m_configFile = Config.DataFolder + @"\toolcfg_sqlScripts.xml";
        }

        /// <summary>
        /// Lee la lista de scripts SQL de un archivo de configuracion
        /// </summary>
        public List<SqlScriptData> LoadSqlScripts()
        {
            // The reader is opened outside the try, so a missing or locked file throws straight to
            // the caller. Deserialization errors also reach the caller, because the finally only
            // closes the reader.
            StreamReader reader = new StreamReader(m_configFile);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<SqlScriptData>));
                List<SqlScriptData> sqlScripts = (List<SqlScriptData>)serializer.Deserialize(reader);

                return sqlScripts;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Salva la lista de scripts SQL a un archivo de configuracion
        /// </summary>
        /// <param name="sqlScripts"></param>
        public void SaveSqlScripts(List<SqlScriptData> sqlScripts)
        {
            // Creates the file or overwrites it, so the saved list fully replaces the stored one.
            StreamWriter writer = new StreamWriter(m_configFile);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<SqlScriptData>));
                serializer.Serialize(writer, sqlScripts);
            }
            finally
            {
                writer.Close();
            }
        }
    }
}
