/*
 * Defines syslog parse schemas, each a name with lists of formats (a priority regex and a message
 * regex) and fields (name, group name, type code), and a SchemaCollection that writes and reads a
 * list of them as XML in Config.DataFolder. Instance loads toolcfg_syslogSchemas.xml on first
 * access and keeps the result in a static field, so later reads share one collection. Save writes
 * whichever collection it is called on and leaves that cached instance untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace renrorel.SyslogConfig
{
    public class Field
    {
        public string Name;
        public string GroupName;
        public TypeCode Type;
    }

    public class Format
    {
        public string PriorityRegex;
        public string Regex;
    }

    public class SyslogParseSchema
    {
        public string SchemaName;
        
        public List<Format> Formats;
        public List<Field> Fields;

        public SyslogParseSchema()
        {
            this.Fields = new List<Field>();
            this.Formats = new List<Format>();
        }
    }

    [Serializable]
    public class SchemaCollection
    {
        public List<SyslogParseSchema> Schemas;

        private static SchemaCollection m_instance;

        internal SchemaCollection()
        {
            this.Schemas = new List<SyslogParseSchema>();
        }

        internal void Save( string filename )
        {

            // The path is the data folder, a backslash and the given name; the StreamWriter
            // overwrites any file already there.
            StreamWriter sw = new StreamWriter( Config.DataFolder + "\\" + filename );
            XmlSerializer xs = new XmlSerializer( typeof( SchemaCollection ) );

            xs.Serialize( sw, this );
            sw.Close();
        }

        internal static SchemaCollection Load( string filename )
        {
            SchemaCollection ret;
            using( StreamReader sr = new StreamReader( Config.DataFolder + "\\" + filename ) )
            {
                XmlSerializer xs = new XmlSerializer( typeof( SchemaCollection ) );

                ret = (SchemaCollection)xs.Deserialize( sr );
                sr.Close();
            }

            return ret;
        }

        public List<string> GetNames()
        {
            List<string> names = new List<string>();
            
            // Names come back in Schemas order, one per schema, so any null or repeated names are
            // included as they are.
            foreach( SyslogParseSchema schema in this.Schemas )
            {
                names.Add( schema.SchemaName );
            }
            return names;
        }

        [XmlIgnore]
        public static SchemaCollection Instance
        {
            get
            {
                // If Load throws, the field stays null and the next access tries to load again.
                if( m_instance == null )
                {
                    m_instance = SchemaCollection.Load( "toolcfg_syslogSchemas.xml" );
                }
                return m_instance;
            }
        }


    }

}
