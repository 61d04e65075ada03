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
    }
}
