/*
 * When a check runs: every SheduleInterval units of ScheduleEvery, or as its parent folder says.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.Properties
{
    [Serializable]
    [DataContract, TPC("Schedule scanning"), CD("Schedule scanning")]
    [CT("Schedule scanning")]
    public class ScheduleScanning : CheckPropeties
    {
        [DataMember, DefaultValue(true)]
        public bool InheritFromParent
        {
            get
            {
                return GetProperty(() => InheritFromParent);
            }
            set
            {
                SetProperty(() => InheritFromParent, value);
            }
        }

        [DataMember, DefaultValue(ScheduleEvery.Minutes)]
        public ScheduleEvery ScheduleEvery
        {
            get
            {
                return GetProperty(() => ScheduleEvery);
            }
            set
            {
                SetProperty(() => ScheduleEvery, value);
            }
        }

        [DataMember, DefaultValue(5), MinimIntValue(1)]
        public int SheduleInterval
        {
            get
            {
                return GetProperty(() => SheduleInterval);
            }
            set
            {
                SetProperty(() => SheduleInterval, value);
            }
        }
    }
}
