namespace renrorel.SQLServerAudit
{
    /// <summary>
    /// The kinds of audited database servers, as SQLGroupInfo.SqlServerType holds them.
    /// </summary>
    public static class SQLServerType
    {
        public const int SQLServer = 0;
        public const int OracleServer = 1;
    }
}
