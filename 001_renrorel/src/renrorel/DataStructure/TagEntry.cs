/*
 * Keeps a list of tag records and reads or writes the whole list as one XML document using
 * XmlSerializer, which maps each public field to an XML element. LoadTags logs any failure and
 * returns null instead of throwing. SaveTags logs a failure and then rethrows it. Both methods
 * close their stream either way.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace renrorel.DataStructure
{
    [Serializable()]
    public class TagEntry
    {
        // Properties
        public int eventID;

        /// <summary>
        /// TagID is the unique string used for filtering on the device
        /// </summary>
        public string tagID;

        public string osVersion;

        /// <summary>
        /// TagName duplicates the ID at the time of the creation of the original file
        /// </summary>
        public string tagName;
    }

    [Serializable()]
    public class TagList
    {
        /// <summary>
        /// The list of Tag Entries
        /// </summary>
        public List<TagEntry> entries;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. Setting entries here means a
        /// freshly built list holds an empty list rather than null.
        /// </summary>
        public TagList()
        {
            entries = new List<TagEntry>();
        }

        static public TagList LoadTags(string path)
        {
            // Stays null if opening or deserializing throws, so callers must check the result for
            // null before using it.
            TagList tagList = null;
            StreamReader tagReader = null;

            try
            {
                LANDETROLog.LogInfo("Loading tag entries from {0}", path);
                tagReader = new StreamReader(path);
                XmlSerializer tagSerializer = new XmlSerializer(typeof(TagList));

                tagList = (TagList)tagSerializer.Deserialize(tagReader);
                LANDETROLog.LogInfo("Loaded {0} tag entries from {1}", tagList.entries.Count, path);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            // The catch block does not rethrow, so this runs after both success and failure and
            // releases the file.
            if (tagReader != null)
            {
                tagReader.Close();
            }
            return tagList;
        }

        static public void SaveTags(string path, TagList list)
        {
            StreamWriter tagWriter = null;

            try
            {
                LANDETROLog.LogInfo("Saving tag entries to {0}", path);
                // With no append flag, StreamWriter overwrites any existing file at path.
                tagWriter = new StreamWriter(path);
                XmlSerializer tagSerializer = new XmlSerializer(typeof(TagList));
                tagSerializer.Serialize(tagWriter, list);
                LANDETROLog.LogInfo("Saved {0} tag entries to {1}", list.entries.Count, path);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                // Unlike LoadTags, save failures still reach the caller after being logged; the
                // finally block closes the writer first.
                throw;
            }
            finally
            {
                if (tagWriter != null)
                {
                    tagWriter.Close();
                }
            }
        }
    }
}
