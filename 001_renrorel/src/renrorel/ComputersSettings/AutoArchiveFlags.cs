namespace renrorel.ComputersSettings
{
    /// <summary>
    /// Tipo auxiliar para la configuracion de temas de auto-borrado de eventos.
    /// </summary>
    public enum AutoArchiveFlags
    {
        aaWindowsEvents = 0x0001,
        aaW3CEvents = 0x0002,
        aaSyslogEvents = 0x0004,
        aaSnmpTrapEvents = 0x0008,
        aaOracleEvents = 0x0010
    };
}
