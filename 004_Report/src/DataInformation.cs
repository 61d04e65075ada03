using System;
using System.Collections.Generic;
using System.Linq;

namespace Report
{
    [Serializable]
    public class DataInformation
    {
        public DataInformation()
        {
            DataInfoList = new List<DataFileInfo>();
        }

        //records to generate
        public int RecordsToGenerate { get; set; }
        //see how much data it's generated
        public int ActualDBCount { get; set; }

        //List that will keep track of all data files
        public List<DataFileInfo> DataInfoList { get; set; }

        public string[] GetKeysSorted(FileTypes fileType)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>();
            foreach (DataFileInfo dataInfo in DataInfoList)
            {
                if (dataInfo.FileType != fileType)
                {
                    continue;
                }

                keys[dataInfo.Key] = null;
            }

            List<string> elements = new List<string>(keys.Keys.ToArray());
            elements.Sort();
            return elements.ToArray();
        }

        /// <summary>
        /// Get first info from the list matching the key and file type
        /// </summary>
        public DataFileInfo GetFirstDataFileInfo(string key, FileTypes fileType)
        {
            return DataInfoList.FirstOrDefault(item => item.Key == key && item.FileType == fileType);
        }
    }
}
