/*
 * Enumerations for text log layout, one naming the header kind and one naming the format
 * specification style; each has None as zero.
 */
namespace renrorel.ComputersSettings.TextLogs
{
    #region Header Types Enumeration Class
    public enum HeaderType
    {
        None=0,
        CsvHeader,
        W3CHeader
    }
    #endregion
    #region Format Specification Types Enumeration Class
    public enum FormatSpecStyle
    {
        None = 0,
        ApacheStyle,
        CsvStyle,
        W3CStyle
    }
    #endregion

}
