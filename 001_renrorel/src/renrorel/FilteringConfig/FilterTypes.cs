using System;

namespace renrorel.FilteringConfig
{
    [Serializable]
    public enum FieldType
    {
        None = -1,
        // MUST match the ast's LeafType enum
        Integer = 0,
        Real = 1,
        String = 2,
        Date = 3,
        Time = 4,
        TimeStamp = 5,
        DateTime = 6,
        IPAddress = 7,
        // the spellings the report editors and the older filter model use
        NONE = None,
        Int = Integer,
        Numeric = Integer,
        Number = Integer,
        Text = String,
    }

    [Serializable]
    public enum ReportHeaderItemType
    {
        Container = 0,
        Item = 1
    }

    [Serializable]
    public enum SubFieldType
    {
        None = -1,
        SNMPOid = 0,
        SnmpTrapRestriction = SNMPOid,
    }

    [Serializable]
    public enum TimeInterval
    {
        NONE = -1,
        Today = 0,
        Yesterday = 1,
        Last7Days = 2,
        Last30Days = 3,
        ThisMonth = 4,
        LastMonth = 5,
        ThisYear = 6,
        // the spellings the query editor uses
        TODAY = Today,
        YESTERDAY = Yesterday,
        LAST_7 = Last7Days,
        LAST_30 = Last30Days,
        THIS_MONTH = ThisMonth,
        LAST_MONTH = LastMonth,
    }
}
