using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    /// <summary>
    /// This class defines the attribules of the chart included in the report.
    /// </summary>
    public class ReportChart
    {
        public ReportChart()
        {
            Position = ChartPosition.Top;
            GraphicType = ChartType.Pie;
        }

        public ReportChart(ChartPosition position, ChartType graphicalType, ReportColumn xAxis, ReportColumn yAxis)
        {
            this.Position = position;
            this.GraphicType = graphicalType;
            this.XAxis = xAxis;
            this.YAxis = yAxis;
        }

        /// <summary>
        /// The position for the chart's area in the report
        /// </summary>
        public ChartPosition Position { get; set; }

        /// <summary>
        /// The graphic type for the chart
        /// </summary>
        public ChartType GraphicType { get; set; }

        /// <summary>
        /// The cell that will be assigned to the X axis of the chart
        /// </summary>
        public ReportColumn XAxis { get; set; }
        
        /// <summary>
        /// The cell that will be assigned to the Y axis of the chart
        /// </summary>
        public ReportColumn YAxis { get; set; }

        /// <summary>
        /// Contains the information regarding the layout and position 
        /// for the chart's area. If empty, then the chart's area will be added
        /// to the right of the table in the spreadsheet.
        /// </summary>
        public string TableLayout { get; set; }

        /// <summary>
        /// We want to display top 10 results for chart
        /// </summary>
        public bool IsTop10 { get; set; }

        public ReportChart Copy()
        {
            ReportChart chart = new ReportChart(this.Position, this.GraphicType, this.XAxis, this.YAxis);
            chart.TableLayout = this.TableLayout;
            chart.IsTop10 = this.IsTop10;

            return chart;
        }

        /// <summary>
        /// Returns the description for the resulting chart in Excel
        /// </summary>
        /// <returns>The description string</returns>
        public string GetChartDescription()
        {
            return string.Format(Properties.Resources.ChartDescription,
                GraphicType.GetDictionaryValue(), XAxis.Name, YAxis.Name);
        }
    }
}
