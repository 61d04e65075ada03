using System;

namespace renrorel.TextLogsConfig
{
    /// <summary>
    /// Type of parsing schema
    /// </summary>
    public enum ParseSchemaType
    {
        None = 0,
        W3C = 1,
        CSV = 2,
        Custom = 3
    }
}
