/*
 * Keeps the list of report headers in an XML file at a configured path, and stores per-machine
 * service state in shared configuration. ReportHelper reads and writes the header list with
 * XmlSerializer. Each save writes a .tmp copy first, and a read falls back to that copy when the
 * main file fails to deserialize, then saves the recovered list back. IsModified lets callers poll
 * the file's write time. ComputersInfo keeps each machine's functional type and disabled flag in
 * two named configuration objects, keyed by the machine GUID string, and logs failures and returns
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using renrorel.ESMSettings.Data;

// misc help

namespace renrorel.Reporting
{
    public class ReportHelper
    {
        /// <summary>
        /// Last write time seen by IsModified; starting at MinValue makes the first check on an
        /// existing file report a change.
        /// </summary>
        private static DateTime m_LastModTime = DateTime.MinValue;

        /// <summary>
        /// Creates the folder of the configured headers file if it is missing before returning the
        /// path, so the reads and writes below never hit a missing directory; the check runs on
        /// every access.
        /// </summary>
        private static string HeaderDataPath
        {
            get
            {
                string spath = System.IO.Path.GetDirectoryName(Config.ReportsEventsHeadersFile);
                if (!Directory.Exists(spath))
                {
                    Directory.CreateDirectory(spath);
                }
                return Config.ReportsEventsHeadersFile;
            }
        }

        /// <summary>
        /// Returns true only when the file's write time is later than the one last recorded, and
        /// records it, so two calls with no write between return true then false. A missing file
        /// gives false and leaves the stored time as it is.
        /// </summary>
        public static bool IsModified()
        {
            if (File.Exists(HeaderDataPath))
            {
                DateTime dtWrite = File.GetLastWriteTime(HeaderDataPath);
                if (dtWrite > m_LastModTime)
                {
                    m_LastModTime = dtWrite;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives an empty list when the file is missing or every read attempt fails; errors are
        /// logged, not thrown.
        /// </summary>
        public static List<ReportHeader> ReadData()
        {
            List<ReportHeader> listData = new List<ReportHeader>();
            try
            {
                if (File.Exists(HeaderDataPath))
                {
                    LANDETROLog.LogInfo("Deserialize Template Table >> ");
                    // Check GLFile Attributes 
                    if ((File.GetAttributes(HeaderDataPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // A FileStream opened with only a mode asks for read and write access,
                        // which a read-only file refuses, so the attribute is cleared first.
                        File.SetAttributes(HeaderDataPath, File.GetAttributes(HeaderDataPath) & ~FileAttributes.ReadOnly);
                    }

                    FileStream _FileStream = null;
                    XmlSerializer _XmlSerializer = new XmlSerializer(typeof(List<ReportHeader>));

                    try
                    {
                        _FileStream = new FileStream(HeaderDataPath, FileMode.OpenOrCreate);
                        listData = (List<ReportHeader>)_XmlSerializer.Deserialize(_FileStream);
                        _FileStream.Close();
                    }
                    catch (Exception defex)
                    {
                        if (_FileStream != null)
                        {
                            _FileStream.Close();
                        }
                        // The main file could not be read, so the .tmp copy from the last save is
                        // tried; if that also fails, the exception reaches the outer catch and the
                        // empty list is returned.
                        LANDETROLog.LogExceptionEx("Deserialization failed, attempting to use tmp file: ", defex);
                        // maybe we have a finished backup
                        if (File.Exists(HeaderDataPath + ".tmp"))
                        {
                            _FileStream = new FileStream(HeaderDataPath + ".tmp", FileMode.OpenOrCreate);
                            try
                            {
                                listData = (List<ReportHeader>)_XmlSerializer.Deserialize(_FileStream);
                            }
                            finally
                            {
                                _FileStream.Close();
                            }
                            // Rewrites both the main file and the .tmp copy from the recovered
                            // list.
                            SaveData(listData);
                        }
                    }
                    LANDETROLog.LogInfo(" << End");
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
            return listData;
        }

        /// <summary>
        /// Save in data file
        /// </summary>
        /// <param name="listDefintion"></param>
        /// <returns></returns>
        public static bool SaveData(List<ReportHeader> listDefintion)
        {
            // Any I/O or serialization error is logged and gives false.
            try
            {
                LANDETROLog.LogInfo("Serialize Reports Headers >> ");
                if (File.Exists(HeaderDataPath))
                {
                    // OpenOrCreate does not truncate, so deleting first keeps a shorter new list
                    // from leaving bytes of a longer old one at the end of the file.
                    File.Delete(HeaderDataPath);
                }

                XmlSerializer _XmlSerializer = new XmlSerializer(typeof(List<ReportHeader>));

                // this saves a tmp file for backup reasons
                FileStream _FileStreamTmp = new FileStream(HeaderDataPath + ".tmp", FileMode.Create);
                try
                {
                    // The .tmp copy is written in full before the main file is opened, so a main
                    // file left partly written still has a complete fallback in ReadData.
                    _XmlSerializer.Serialize(_FileStreamTmp, listDefintion);
                }
                finally
                {
                    _FileStreamTmp.Close();
                }

                // this will save to the actual file
                FileStream _FileStream = new FileStream(HeaderDataPath, FileMode.OpenOrCreate);
                try
                {
                    _XmlSerializer.Serialize(_FileStream, listDefintion);
                }
                finally
                {
                    _FileStream.Close();
                }

                LANDETROLog.LogInfo(" << End Reports Headers ");
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns the thumb path used by Report viewer to render the output report preview
        /// </summary>
        /// <param name="outputPath">Report file path</param>
        /// <returns></returns>
        public static string GetThumbPath(string outputPath)
        {
            // Example: "C:\out\report.pdf" gives "C:\out\report_preview.pdf", in the same folder
            // with the same extension.
            string ofname = Path.GetFileNameWithoutExtension(outputPath);
            return Path.Combine(Path.GetDirectoryName(outputPath), ofname + "_preview" + Path.GetExtension(outputPath));
        }
    } //--- class ends
}


namespace renrorel.ServiceState
{

    public static class ComputersInfo
    {
        /// <summary>
        /// A missing entry is stored as 0 before the read, so the first lookup for a machine also
        /// creates its entry; any error, such as a stored value that is not an int, gives 0.
        /// </summary>
        public static int GetMachineFunctionalType(Guid machineId)
        {
            int functionalType = 0;
            try
            {
                DObj stateObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.ComputersInfo.MachinesFunctionalType");
                if (!stateObj.Vals.ContainsKey(machineId.ToString()))
                {
                    stateObj[machineId.ToString()] = 0;
                }
                functionalType = (int)stateObj[machineId.ToString()];
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                functionalType = 0;
            }
            return functionalType;
        }


        public static void SetMachineFunctionalType(Guid machineId, int machineFunctionalType)
        {
            try
            {
                // The mutex is held only around the write, and Release comes after the inner catch
                // so a failed write still frees it.
                ConfigMgr.CfgMutex.WaitOne();
                try
                {
                    DObj stateObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.ComputersInfo.MachinesFunctionalType");
                    stateObj[machineId.ToString()] = machineFunctionalType;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
                ConfigMgr.CfgMutex.Release();

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// A missing entry is stored as false before the read; errors give false.
        /// </summary>
        public static bool GetIsDisabled(Guid machineId)
        {
            bool isDisabled = false;
            try
            {
                DObj stateObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.ComputersInfo.DisabledByService");
                if (!stateObj.Vals.ContainsKey(machineId.ToString()))
                {
                    stateObj[machineId.ToString()] = false;
                }
                isDisabled = (bool)stateObj[machineId.ToString()];
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                isDisabled = false;
            }
            return isDisabled;
        }

        public static void SetIsDisabled(Guid machineId, bool isDisabled)
        {
            try
            {
                DObj stateObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.ComputersInfo.DisabledByService");
                // Only true is stored; false removes the key, so entries hold disabled machines,
                // plus any added as false by GetIsDisabled.
                if (isDisabled)
                {
                    stateObj[machineId.ToString()] = isDisabled;
                }
                else
                {
                    if (stateObj.Vals.ContainsKey(machineId.ToString()))
                    {
                        stateObj.Vals.Remove(machineId.ToString());
                        // The key was removed through Vals directly, so the modified flag is set
                        // here by hand.
                        stateObj.IsModified = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Counts true entries whose computer ComputersManager still finds, and drops true entries
        /// whose lookup returns null; false entries stay. Example: A true and present, B true and
        /// gone, C false gives 1 and removes B.
        /// </summary>
        public static int DisabledMachinesCount
        {
            get
            {
                int disabledMachinesCounter = 0;
                ConfigMgr.CfgMutex.WaitOne();
                try
                {
                    ComputersSettings.ComputersManager cmpMgr = new ComputersSettings.ComputersManager();
                    DObj stateObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.ComputersInfo.DisabledByService");

                    List<string> removalList = new List<string>();
                    foreach (string key in stateObj.Vals.Keys)
                    {
                        if ((bool)stateObj[key])
                        {
                            if (cmpMgr.GetComputerById(new Guid(key)) != null)
                            {
                                ++disabledMachinesCounter;
                            }
                            else {
                                // computer was removed..., so we remove it from the list....
                                removalList.Add(key);
                            }
                        }
                    }
                    // Removal waits until the loop over Vals.Keys ends, because changing the
                    // collection inside that loop would break the enumeration.
                    foreach (string key in removalList)
                    {
                        stateObj.Vals.Remove(key);
                        stateObj.IsModified = true;
                    }
                }
                catch (Exception ex)
                {
                    // A key that is not a valid GUID makes new Guid throw and lands here, giving 0
                    // with no removals made.
                    LANDETROLog.LogException(ex);
                    disabledMachinesCounter = 0;
                }
                ConfigMgr.CfgMutex.Release();
                
                return disabledMachinesCounter;
            }
        }
    }
}
