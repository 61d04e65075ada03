/*
 * Persists, per computer, a map from event log name to a ulong time stamp, stored as an XML list
 * of EvtLogInfo records in a file named after the computer inside the operational EVT scan data
 * folder. The public methods read or replace the whole map. getListForComputer and
 * setListForComputer do the file I/O and convert between list and dictionary with dictFromList and
 * listFromDict. Errors are logged and swallowed, so a failed read gives an empty map and a failed
 * write gives the caller no signal.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using renrorel.ESMSettings.Data;

namespace renrorel.EvtScanStats
{
    public class EvtScanStatsManager
    {
        /// <summary>
        /// One serializer for List&lt;EvtLogInfo&gt; is built once and shared by every instance,
        /// since every file has that same root type.
        /// </summary>
        private static XmlSerializer m_serializer = new XmlSerializer(typeof(List<EvtLogInfo>));

        public void ResetComputerStats(string computerName)
        {
            try
            {
                // Loading before clearing does not change the outcome: an empty list is written
                // back, which also creates the file if it was missing.
                Dictionary<string, ulong> dict = getListForComputer(computerName);

                dict.Clear();
                
                setListForComputer(dict, computerName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }
 
        public void ResetComputerStats(Guid computerId)
        {
            try
            {
                //get the computer name from id
                renrorel.ComputersSettings.ComputersManager compMgr = new renrorel.ComputersSettings.ComputersManager();

                // If the lookup fails or yields null, the resulting exception is caught below and
                // logged, and no file is touched.
                renrorel.ComputersSettings.ComputerInfo compInfo = compMgr.GetComputerById(computerId);

                this.ResetComputerStats(compInfo.Name);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }


        public Dictionary<string, ulong> GetScanInfosForComputer(string computerName)
        {
            return getListForComputer(computerName);
        }

        public void SetScanInfosForComputer(string computerName, Dictionary<string, ulong> logDates)
        {
            setListForComputer(logDates, computerName);
        }

        private Dictionary<string, ulong> dictFromList(List<EvtLogInfo> list)
        {
            Dictionary<string, ulong> dict = new Dictionary<string, ulong>();

            foreach (EvtLogInfo info in list)
            {
                // Indexer assignment rather than Add means a log name repeated in the file keeps
                // its last time stamp instead of throwing.
                dict[info.LogName] = info.TimeStamp;
                     
            }

            return dict;
        }

        private List<EvtLogInfo> listFromDict(Dictionary<string, ulong> dict)
        {
            List<EvtLogInfo> list = new List<EvtLogInfo>();

            EvtLogInfo info;

            foreach (string key in dict.Keys)
            {
                info = new EvtLogInfo();
                info.LogName = key;
                info.TimeStamp = dict[key];

                list.Add(info);
            }

            return list;
        }

        private Dictionary<string, ulong> getListForComputer(string computerName)
        {
            Dictionary<string, ulong> dict = new Dictionary<string, ulong>();

            List<EvtLogInfo> list;

            // The computer name is used unchanged as the file name, e.g. "PC01" maps to <scan data
            // folder>\PC01.xml.
            string fileName = Config.DataFolder_OperationalEVTScanData + @"\" + computerName + ".xml";

            // A missing file or any read or parse failure leaves dict empty, so a new computer and
            // an unreadable file look the same to callers.
            if (File.Exists(fileName))
            {
                //Desrialize the scan stats
                try
                {
                    using (TextReader textReader = new StreamReader(fileName))
                    {
                        list = (List<EvtLogInfo>)m_serializer.Deserialize(textReader);
                    }

                    dict = dictFromList(list);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Cannot load evt stats for computer: {0}", ex.Message);
                }
            }

            return dict;
        }

        private void setListForComputer(Dictionary<string, ulong> dict, string computerName)
        {
            string fileName = Config.DataFolder_OperationalEVTScanData + @"\" + computerName + ".xml";

            //Serialize the scan stats
            try
            {
                // Deleting first means a failure in the write below leaves no file, which the next
                // load reads as an empty map.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                using (TextWriter textWriter = new StreamWriter(fileName))
                {
                    m_serializer.Serialize(textWriter, listFromDict(dict));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Cannot save evt stats for computer: {0}", ex.Message);
            }
        }


    }
}
