/*
 * Keeps the list of text log parse schemas in memory, backed by toolcfg_textlogParseSchemas.xml in
 * the data folder. Every read of Schemas or SchemaNames first calls RefreshSchemas. It reloads the
 * file only when its UTC write time is newer than the last one loaded, or creates and saves an
 * empty list when the file is absent. SaveSchemas serializes the current in-memory list, including
 * edits made through the list that Schemas returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

using EncryptionModule;
using renrorel.ESMSettings.Data;

namespace renrorel.TextLogsConfig
{
    public static class TextLogSchemaManager
    {
        // because we get a reference to the Schemas variable without a cheking
        // we should'not have valid Schemas variable null, otherwise it will throw 
        // a NULL reference
        private static List<TextLogParseSchema> m_schemas = null;
        private static DateTime m_lastChangeTime = DateTime.MinValue;

        private static string m_fileName = null;

        static TextLogSchemaManager()
        {
            m_fileName = Config.DataFolder + @"\toolcfg_textlogParseSchemas.xml";

            RefreshSchemas();
        }

        private static void RefreshSchemas()
        {
            if (File.Exists(m_fileName))
            {
                // m_lastChangeTime starts at MinValue, so the first check loads any existing file.
                if (m_lastChangeTime < File.GetLastWriteTimeUtc(m_fileName))
                {
                    m_lastChangeTime = File.GetLastWriteTimeUtc(m_fileName);

                    m_schemas = Utils.ObjectFromXMLStr<List<TextLogParseSchema>>(File.ReadAllText(m_fileName));
                }
            }
            else
            {
                // only in this case we assume we need a new list of schema
                m_schemas = new List<TextLogParseSchema>();
                // Saving here creates the file, so later calls take the reload branch instead of
                // replacing the list again.
                SaveSchemas();
            }
        }

        public static List<TextLogParseSchema> Schemas
        {
            get
            {
                RefreshSchemas();
                return m_schemas;
            }
        }

        public static List<string> SchemaNames
        {
            get
            {
                List<TextLogParseSchema> schemas = Schemas;
                List<string> schemaNames = new List<string>();

                foreach (TextLogParseSchema s in schemas)
                {
                    schemaNames.Add(s.Name);
                }

                return schemaNames;
            }
        }

        public static void SaveSchemas()
        {
            File.WriteAllText(m_fileName, Utils.ObjectToXMLStr<List<TextLogParseSchema>>(m_schemas));
        }
    }
}
