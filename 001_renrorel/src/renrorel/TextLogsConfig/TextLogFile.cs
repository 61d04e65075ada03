/*
 * Tracks scan progress for one text log file on a machine. LinesProcessed, LastPosition and Size
 * start at -1, and LastScanDate starts at DateTime.MinValue. ProcessedAll starts false and
 * HeaderFields starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace renrorel.TextLogsConfig
{
    public class TextLogFile
    {
        public TextLogFile()
        {
            HeaderFields = new List<string>();
            LinesProcessed = LastPosition = Size = -1;
            LastScanDate = DateTime.MinValue;
        }
        public string Name { get; set; }
        public string MachineName { get; set; }
        public Int64 LinesProcessed { get; set; }
        public Int64 LastPosition { get; set; }
        public Int64 Size { get; set; }
        public Boolean ProcessedAll { get; set; }
        public DateTime LastScanDate { get; set; }
        public List<string> HeaderFields { get; set; }
    }
}
