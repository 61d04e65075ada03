/*
 * Stores objects of type T as one XML file each, named after T's type name and a numeric id, in a
 * given folder. A FolderIndex is kept in folderIndex.xml in the same folder. A named mutex derived
 * from the folder path lets processes using that folder take turns: Lock takes the mutex and loads
 * or creates the index, and Unlock saves the index and releases the mutex. Index is null until
 * Lock has run, and DeleteObject and UpdateObject use it, so both need a prior Lock. Reads log
 * failures and return empty results, while SaveObject, UpdateObject and Lock rethrow.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace renrorel.ObjectsStorage
{
    public class ObjectStorage<T>
    {
        private string m_folder;
        private FolderIndex m_index;

        private MutexEx m_mutex;
        /// <summary>
        /// The mutex name is built from stableHash, so every process computes the same name for the
        /// same folder string. Paths that differ only in case or by a trailing backslash get
        /// different mutexes.
        /// </summary>
        public ObjectStorage(string folder)
        {
            m_folder = folder;
            m_mutex = new MutexEx("CRMI_" + stableHash(folder) + "_" +
                        stableHash("{F7B26CCE-5323-40fb-8728-73EF521A3EB8}"));
        }
        /// <summary>
        /// A fixed multiply-by-31 hash, unlike string.GetHashCode, whose values can differ between
        /// processes. Overflow wraps under unchecked, so results can be negative. For example, ""
        /// gives 17 and "a" gives 17 * 31 + 97 = 624.
        /// </summary>
        private static int stableHash(string s)
        {
            int h = 17;
            foreach (char c in s)
                h = unchecked(h * 31 + c);
            return h;
        }
        /// <summary>
        /// Matches files named with T's type name, an underscore, anything, and .xml. A file that
        /// fails to load is logged and skipped, and a missing folder gives an empty list.
        /// </summary>
        public List<T> LoadAllObjects()
        {
            List<T> res = new List<T>();

            try
            {
                string[] files = Directory.GetFiles(m_folder,typeof(T).Name +"_*.xml");
                XmlSerializer srz = new XmlSerializer(typeof(T));
                foreach (string file in files)
                {
                    LANDETROLog.LogInfo("Loading an object of type {0} from file {1}",typeof(T).Name,file);
                    try
                    {
                        using (StreamReader sr = new StreamReader(file))
                        {
                            T tmp = (T)srz.Deserialize(sr);
                            sr.Close();
                            res.Add(tmp);
                        }
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            LANDETROLog.LogInfo("Returning {0} objects", res.Count);
            return res;
        }
        /// <summary>
        /// Returns default(T), which is null for reference types, when the file is missing or
        /// cannot be read.
        /// </summary>
        public T LoadObject(int id)
        {
            T obj = default(T);
            try
            {
                string fileName = m_folder + "\\" + typeof(T).Name + "_" + id.ToString() + ".xml";
                if (File.Exists(fileName))
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        XmlSerializer srz = new XmlSerializer(typeof(T));
                        obj = (T)srz.Deserialize(sr);
                    }
                }
                else
                {
                    LANDETROLog.LogWarning("Object file {0} does not exists", fileName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            return obj;
        }
        /// <summary>
        /// Serializes to a .tmp file first, so a failed serialization leaves any existing file
        /// untouched. The old file is then deleted because File.Move fails when the target exists.
        /// </summary>
        public void SaveObject(T obj, int id)
        {
            try
            {
                string fileName = m_folder + "\\" + typeof(T).Name + "_" + id.ToString() + ".xml";
                using (StreamWriter sw = new StreamWriter(fileName + ".tmp"))
                {
                    XmlSerializer srz = new XmlSerializer(typeof(T));
                    srz.Serialize(sw, obj);
                    sw.Close();
                }
                if (File.Exists(fileName))
                {
                    LANDETROLog.LogWarning("Object file {0} exists, erasing ...", fileName);
                    File.Delete(fileName);
                }
                File.Move(fileName + ".tmp", fileName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Same write as SaveObject, but the old file is removed through DeleteObject, which also
        /// clears the index entry for id. A missing old file only logs a warning there, so updating
        /// an id with no file still completes.
        /// </summary>
        public void UpdateObject(T obj, int id)
        {
            try
            {
                string fileName = m_folder + "\\" + typeof(T).Name + "_" + id.ToString() + ".xml";
                using (StreamWriter sw = new StreamWriter(fileName + ".tmp"))
                {
                    XmlSerializer srz = new XmlSerializer(typeof(T));
                    srz.Serialize(sw, obj);
                    sw.Close();
                }
                DeleteObject(id);
                File.Move(fileName + ".tmp", fileName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw;
            }
        }
        public void DeleteObject(int id)
        {
            try
            {
                string fileName = m_folder + "\\" + typeof(T).Name + "_" + id.ToString() + ".xml";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                    // Only reached when the file existed, so the index entry is cleared only for
                    // objects actually removed; this needs Index loaded by Lock.
                    Index.ClearObjectInfo(typeof(T).Name, id);
                }
                else
                {
                    LANDETROLog.LogWarning("Object file {0} does not exists", fileName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
        public FolderIndex Index
        {
            get { return m_index; }
        }

        /// <summary>
        /// A missing index file is created at once with an empty index. Errors are rethrown so Lock
        /// can release the mutex.
        /// </summary>
        private void loadOrCreateFolderIndex()
        {
            try
            {
                string fileName = m_folder + "\\folderIndex.xml";
                LANDETROLog.LogInfo("Loading folder index file: {0}", fileName);
                if (File.Exists(fileName))
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        XmlSerializer srz = new XmlSerializer(typeof(FolderIndex));
                        m_index = (FolderIndex)srz.Deserialize(sr);
                    }
                }
                else
                {
                    LANDETROLog.LogWarning("Folder index file does not exists, creating");
                    m_index = new FolderIndex();
                    saveFolderIndex();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Overwrites the index file in place. Failures are logged, not thrown, so Unlock still
        /// releases the mutex.
        /// </summary>
        private void saveFolderIndex()
        {
            try
            {
                string fileName = m_folder + "\\folderIndex.xml";
                LANDETROLog.LogInfo("Saving folder index file: {0}", fileName);
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    XmlSerializer srz = new XmlSerializer(typeof(FolderIndex));
                    srz.Serialize(sw, m_index);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Must be paired with Unlock. If loading the index fails, the mutex is released here
        /// before the exception continues.
        /// </summary>
        public void Lock()
        {
            m_mutex.WaitOne();
            try
            {
                loadOrCreateFolderIndex();
            }
            catch
            {
                m_mutex.ReleaseMutex();
                throw;
            }
        }
        /// <summary>
        /// Saves the index even when nothing changed.
        /// </summary>
        public void Unlock()
        {
            saveFolderIndex();
            m_mutex.ReleaseMutex();
        }

    }
}
