using System;

namespace Report
{
    public enum FileTypes
    {
        RowsFile = 0,
        ChartDataFile = 1,
        PITChartDataFile = 2
    }

    [Serializable]
    public class DataFileInfo
    {
        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        /// <value>The file.</value>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>The type of the file.</value>
        public FileTypes FileType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            get;
            set;
        }
    }
}
