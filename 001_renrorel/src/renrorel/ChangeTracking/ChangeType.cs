using System;

namespace renrorel.ChangeTracking
{
    /// <summary>
    /// Various types of changes that may need to be tracked.
    /// </summary>
    [Serializable]
    public enum ChangeType
    {
        None = 0,
        ServiceStop,
        TableAltered,
        CfgFileAltered
    }
}
