using System;

namespace renrorel.ImportExportSettings
{
    [Serializable]
    public enum JobType
    {
        Undefined = 0,
        MoveToDatabase = 1,
        CopyToDatabase = 2,
        MoveToFolder = 3,
        CopyToFolder = 4,
        MoveFromFolder = 5,
        CopyFromFolder = 6,
        Delete = 7
    }

    /// <summary>
    /// Type describing the location of the event log. We support
    /// both databases and folder containing event logs.
    /// </summary>
    [Serializable]
    public enum LocationType
    {
        Null = 0,
        MainDatabase = 1,
        BackupDatabase = 2,
        Database = 3,
        Folder = 4,
        ESMDatabase = 5
    }
}
