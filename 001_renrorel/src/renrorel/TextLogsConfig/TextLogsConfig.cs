/*
 * Defines text-log parse schemas, each with field and format lists (a file mask and a regex per
 * format) and header and line options, and TextLogFilesMgr, which keeps a per-machine list of
 * TextLogFile records as XML under Config.DataFolder_OperationalTextLogScanData. The manager
 * converts between a list and a dictionary keyed by lowercased name. Saving goes through a .tmp
 * file that loading can recover from, and ResetStats clears a machine by saving an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using EncryptionModule;

namespace renrorel.TextLogsConfig
{
    public class Field
    {
        public string Name;
        public string GroupName;
        public TypeCode Type;
    }

    public class Format
    {
        public string FileMask;
        public string Regex;
    }

    public class TextLogParseSchema
    {
        public TextLogParseSchema()
        {
            // Only these members get non-default values; IgnoreHeader stays false and
            // HeaderLineCount stays 0 until set.
            this.Type = ParseSchemaType.None;
            this.Name = "";
            this.Fields = new List<Field>();
            this.Formats = new List<Format>();
            this.HeaderRegEx = "";
            this.DiscardInvalidLines = true;
            this.ConcatenateLastValue = true;
            this.HeaderSeparator = ",";
            this.LineSeparator = ",";
        }

        public string Name
        {
            get;
            set;
        }
        public ParseSchemaType Type
        {
            get;
            set;
        }
        public List<Field> Fields
        {
            get;
            set;
        }
        public List<Format> Formats
        {
            get;
            set;
        }
        public bool IgnoreHeader
        {
            get;
            set;
        }

        public int HeaderLineCount
        {
            get;
            set;
        }

        public string HeaderRegEx
        {
            get;
            set;
        }



        public string HeaderSeparator
        {
            get;
            set;
        }

        public bool ConcatenateLastValue
        {
            get;
            set;
        }

        public string LineSeparator
        {
            get;
            set;
        }

        public bool DiscardInvalidLines
        {
            get;
            set;
        }
        
    }

    

    public static class TextLogFilesMgr
    {
        public static Dictionary<string, TextLogFile> ToDictionary( List<TextLogFile> files )
        {
            Dictionary<string, TextLogFile> dictionary = new Dictionary<string, TextLogFile>();
            foreach( TextLogFile file in files )
            {
                // Lowercasing makes App.log and app.log one key, and the later one in the list
                // wins; a null Name throws here.
                dictionary[ file.Name.ToLowerInvariant() ] = file;
            }
            return dictionary;
        }

        public static List<TextLogFile> FromDictionary( Dictionary<string, TextLogFile> dictionary )
        {
            List<TextLogFile> files = new List<TextLogFile>();
            files.AddRange( dictionary.Values );
            return files;
        }

        public static List<TextLogFile> LoadFilesForMachine( string machineName )
        {
            // For machine srv1 the data file is srv1 in the scan-data folder, and srv1.tmp sits
            // beside it.
            string path = Config.DataFolder_OperationalTextLogScanData + @"\" + machineName;
            string tmpPath = path + ".tmp";

            if( File.Exists( path ) )
            {
                try
                {
                    return Utils.ObjectFromXMLStr<List<TextLogFile>>( File.ReadAllText( path ) );
                }
                catch
                {
                    // Any read or parse failure discards the file, so the machine starts over with
                    // an empty list.
                    try
                    {
                        File.Delete( path );
                    }
                    catch
                    {
                    }

                    return new List<TextLogFile>();
                }
            }
            else
            {
                // With no main file, a leftover .tmp is renamed into place and loaded; after the
                // move the main file exists, so the recursive call takes the first branch, and a
                // failed move returns an empty list.
                if( File.Exists( tmpPath ) )
                {
                    try
                    {
                        File.Move( tmpPath, path );
                        return LoadFilesForMachine( machineName );
                    }
                    catch
                    { }
                }
            }
            return new List<TextLogFile>();
        }

        public static void SaveFilesForMachine( string machineName, List<TextLogFile> files )
        {
            string path = Config.DataFolder_OperationalTextLogScanData + @"\" + machineName;
            string tmpPath = path + ".tmp";

            // With a file present, the new content goes to .tmp first and only then replaces the
            // old file, so a stop between Delete and Move leaves the .tmp that LoadFilesForMachine
            // renames back; any older .tmp is overwritten.
            if( File.Exists( path ) )
            {
                File.WriteAllText( tmpPath, Utils.ObjectToXMLStr<List<TextLogFile>>( files ) );
                File.Delete( path );
                File.Move( tmpPath, path );
            }
            else
            {
                File.WriteAllText( path, Utils.ObjectToXMLStr<List<TextLogFile>>( files ) );                
            }
        }

        public static void ResetStats( string machineName )
        {
            TextLogFilesMgr.SaveFilesForMachine( machineName, new List<TextLogFile>() );
        }
    }
}
