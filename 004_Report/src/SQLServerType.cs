namespace Report
{
    /// <summary>
    /// Values of a SQL audit group's SqlServerType (an int in the settings; 0 is its default).
    /// </summary>
    public static class SQLServerType
    {
        public const int SQLServer = 0;
        public const int OracleServer = 1;
    }
}
