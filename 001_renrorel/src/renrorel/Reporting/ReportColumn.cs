namespace renrorel.Reporting
{
    /// <summary>
    /// A column of a report, e.g. an axis of its chart.
    /// </summary>
    public class ReportColumn : ReportColumnDefinition
    {
    }
}
