/*
 * Holds when the last report ran; it reads as DateTime.MinValue until a caller assigns a time.
 */
using System;

namespace Report
{
    public class Report
    {
        private DateTime _lastReport = DateTime.MinValue;

        public DateTime LastReport
        {
            set { _lastReport = value; }
            get { return _lastReport; }
        }
    }
}
