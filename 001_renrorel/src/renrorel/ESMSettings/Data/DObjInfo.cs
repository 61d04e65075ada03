/*
 * Keeps one DObj tied to a gzip-compressed XML file on disk: it loads the object, writes it back
 * and reports whether it has changed. LoadObject reads the file, or builds and saves a fresh named
 * object when the file is absent or unreadable. SaveObject writes through a temporary file before
 * replacing the original. m_lastModTime records the file's UTC write time after each load or save,
 * and IsModified uses it together with IsReadOnly: processes on the full-access list rely on the
 * object's own modified flag, while every other process compares that time with the file's current
 * write time. SaveObject writes nothing until an object is loaded, so LoadObject or the Object
 * setter must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace renrorel.ESMSettings.Data
{
    /// <summary>
    /// Main practical class that manages fetching, saving and data structures.
    /// </summary>
    public class DObjInfo
    {
        /// <summary>
        /// Name given to newly created objects, taken from the last path segment of the constructor
        /// argument.
        /// </summary>
        private String m_objectName;
        /// <summary>
        /// Always the constructor argument plus ".xml.gz", so "Rules" becomes "Rules.xml.gz".
        /// </summary>
        private String m_fileName;
        /// <summary>
        /// Null means not loaded; IsLoaded tests exactly this.
        /// </summary>
        private DObj m_object;
        /// <summary>
        /// UTC write time of the file as last seen by this instance, compared with the file's
        /// current time in IsModified.
        /// </summary>
        private DateTime m_lastModTime;
        /// <summary>
        /// Entries are matched against a lowercased module name, so only lowercase entries can
        /// match; null makes every process read-only.
        /// </summary>
        private List<string> m_fullAccessProcesses;

        public DObjInfo(String fileName)
        {
            LANDETROLog.LogInfo("Initalizing object info for filename {0}", fileName);
            m_fileName = fileName + ".xml.gz";
            m_object = null;
            m_objectName = Path.GetFileName(fileName);
            // When the file does not exist yet, the current time is used instead, so a file
            // created later counts as newer only if it is written after this moment.
            if (File.Exists(m_fileName))
                m_lastModTime = File.GetLastWriteTimeUtc(m_fileName);
            else
                m_lastModTime = DateTime.UtcNow;
            LANDETROLog.LogInfo("Object name is: {0}", ObjectName);
        }

        public virtual void LoadObject()
        {
            try
            {
                LANDETROLog.LogInfo("Loading object {0}", ObjectName);

                DateTime start = DateTime.UtcNow;

                if (File.Exists(FileName))
                {                   
                    LANDETROLog.LogInfo("Object file exist, loading: {0}!", FileName);
                    try
                    {
                        m_lastModTime = File.GetLastWriteTimeUtc(FileName);
                        LANDETROLog.LogInfo("Last mod time is: {0}", m_lastModTime);
                        XmlSerializer xs = new XmlSerializer(typeof(DObj));

                        // The whole XML document is read through a gzip decompressor, matching the
                        // compressor SaveObject writes with.
                        using (FileStream fs = new FileStream(FileName, FileMode.Open))
                        {
                            System.IO.Compression.GZipStream gzs = new System.IO.Compression.GZipStream(fs, System.IO.Compression.CompressionMode.Decompress);
                            m_object = (DObj)xs.Deserialize(gzs);
                            LANDETROLog.LogInfo("Deserialization completed.");
                            gzs.Close();
                            fs.Close();
                        }
                    }
                    catch (Exception ire)
                    {
                        LANDETROLog.LogException(ire);
                        LANDETROLog.LogInfo("Recreating config file");
                        try
                        {
                            // The unreadable file is kept under a unique ".corrupted.<guid>" name
                            // so nothing overwrites it, then a fresh object with the same name is
                            // saved in its place.
                            File.Move(FileName, FileName + ".corrupted." + Guid.NewGuid().ToString());
                            m_object = new DObj();
                            m_object.Name = ObjectName;
                            SaveObject();
                        }
                        catch (Exception fe)
                        {
                            LANDETROLog.LogException(fe);
                        }
                    }
                }
                else
                {
                    LANDETROLog.LogInfo("Object file does not exist, creating new object and saving to file: {0}!", FileName);
                    m_object = new DObj();
                    m_object.Name = ObjectName;
                    SaveObject();
                }

                TimeSpan timeSpent = DateTime.UtcNow - start;
                // PopulateParents runs on every path, including a freshly created object; if
                // recovery left m_object null, this throws and the outer catch leaves the instance
                // unloaded.
                m_object.PopulateParents();
                LANDETROLog.LogInfo("Loading took {0} miliseconds.", timeSpent.TotalMilliseconds);
            }
            catch (Exception e)
            {
                // Any failure leaves IsLoaded false, so later SaveObject calls return without
                // writing.
                m_object = null;
                LANDETROLog.LogException(e);
            }
        }

        public virtual void SaveObject()
        {
            try
            {
                LANDETROLog.LogInfo("Preparing to save object '{0}'.", ObjectName);
                if (!IsLoaded)
                {
                    LANDETROLog.LogInfo("Object not loaded, aborting!");
                    return;
                }

                DateTime start = DateTime.UtcNow;

                LANDETROLog.LogInfo("Saving object.");
                XmlSerializer xs = new XmlSerializer(typeof(DObj));
                // Writing first to a ".temp" sibling means a failed serialization leaves the
                // existing file untouched.
                using (FileStream fs = new FileStream(FileName + ".temp", FileMode.Create))
                using (System.IO.Compression.GZipStream gzs = new System.IO.Compression.GZipStream(fs, System.IO.Compression.CompressionMode.Compress))
                {
                    xs.Serialize(gzs, m_object);
                    gzs.Close();
                    fs.Close();
                }

                // File.Move fails when the target exists, so the old file is removed before the
                // temp file takes its name.
                if (File.Exists(FileName))
                {
                    LANDETROLog.LogInfo("Object file exists, deleting !");
                    File.Delete(m_fileName);
                    LANDETROLog.LogInfo("Object file deleted !");
                }

                LANDETROLog.LogInfo("Moving object file!");
                File.Move(FileName + ".temp", FileName);
                // Recording the new write time keeps this instance from treating its own save as
                // an outside change.
                m_lastModTime = File.GetLastWriteTimeUtc(FileName);
                // Reached only after the move succeeds, so a failed save leaves the object marked
                // modified.
                m_object.ClearModifiedFlag();

                TimeSpan timeSpent = DateTime.UtcNow - start;
                LANDETROLog.LogInfo("Saving object took {0} miliseconds.", timeSpent.TotalMilliseconds);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so callers such as FlushToDisk cannot tell a
                // failed save from a successful one.
                LANDETROLog.LogException(e);
            }
        }

        #region Properties

        public String ObjectName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        public DObj Object
        {
            get { return m_object; }
            set { m_object = value; }
        }

        public String FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public virtual DateTime LastModTime
        {
            get { return m_lastModTime; }
        }

        public List<string> FullAccessProcesses
        {
            get
            {
                return m_fullAccessProcesses;
            }
            set
            {
                LANDETROLog.LogInfo("Setting full access process list.");
                if (value == null)
                    LANDETROLog.LogWarning("Full access process list is null.");
                else
                    LANDETROLog.LogInfo("Full access process list is: '{0}'.", Utils.StringArrayToString(value));
                m_fullAccessProcesses = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Defaults to read-only: a null list or any failure reading the process module
                // leaves it true.
                bool isReadOnly = true;
                try
                {
                    // A process whose main module is "Agent.EXE" is looked up as "agent.exe".
                    if (m_fullAccessProcesses != null)
                        isReadOnly = !m_fullAccessProcesses.Contains(Process.GetCurrentProcess().MainModule.ModuleName.ToLower(System.Globalization.CultureInfo.InvariantCulture));
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                    isReadOnly = true;
                }

                return isReadOnly;
            }
        }

        public bool IsLoaded
        {
            get { return (null != m_object); }
        }

        public virtual bool IsModified
        {
            get
            {
                bool isModified = false;
                try
                {
                    if (GlobalConfig.VerboseLogging) LANDETROLog.LogInfo("Checking if object is modified {0} - {1}", ObjectName, m_lastModTime);
                    // Read-only readers detect changes made by another process through a newer
                    // write time on the file.
                    if (IsReadOnly)
                    {
                        if (GlobalConfig.VerboseLogging) LANDETROLog.LogInfo("Checking if readonly object is modified");
                        if (File.Exists(m_fileName) && (m_lastModTime < File.GetLastWriteTimeUtc(m_fileName)))
                        {
                            LANDETROLog.LogInfo("Readonly object '{0}' is modified", ObjectName);
                            isModified = true;
                        }
                    }
                    else
                    {
                        if (GlobalConfig.VerboseLogging) LANDETROLog.LogInfo("Checking if fullaccess object is modified");
                        // A full-access caller with nothing loaded triggers LoadObject here, so
                        // reading this property can create and save the file.
                        if (Object == null)
                        {
                            LANDETROLog.LogWarning("Warning, object {0} is null, loading.", ObjectName);
                            LoadObject();
                        }
                        // SaveObject resets this in-memory flag through ClearModifiedFlag.
                        isModified = Object.IsModified;
                        if (isModified)
                            LANDETROLog.LogInfo("Readwrite object '{0}' is modified", ObjectName);
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                    LANDETROLog.LogError("When checking {0}", ObjectName);
                    // Errors are reported as unmodified instead of propagating.
                    isModified = false;
                }
                return isModified;
            }
        }

        #endregion

        public virtual void AdjustObjectsAfterMerge()
        {
        }

        public virtual void FlushToDisk(Boolean recurse)
        {
            try
            {
                // SaveObject already logs its own errors.
                SaveObject();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
    }
}
