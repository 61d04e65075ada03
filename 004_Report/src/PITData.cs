/*
 * Holds one group's double values keyed by long, plus a date range; the constructor starts Values
 * as an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace Report
{
    [Serializable]
    public class PITData
    {
        public PITData()
        {
            Values = new Dictionary<long, double>();
        }

        public string Group { get; set; }

        public DateTime MinDate { get; set; }

        public DateTime MaxDate { get; set; }

        public Dictionary<long, double> Values { get; set; }
    }
}
