/*
 * Holds the text pieces of one report section as public string fields, all set once by the
 * constructor with no validation.
 */
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;



namespace Report
{
    internal class ReportElement
    {
        public string GroupHeader;
        public string ChartTop;
        public string HeaderCells;
        public string TableRows;
        public string FooterRow;
        public string ChartBottom;
        /// <summary>
        /// The constructor always overwrites this empty default with bodyTemplate, which may itself
        /// be null.
        /// </summary>
        public string GroupBodyTemplate = string.Empty;

        /// <summary>
        /// Each argument is stored as given, null included; parameter order differs from field
        /// order, so match arguments by parameter name.
        /// </summary>
        public ReportElement(string groupHeader, string bodyTemplate, string chartTop, string headerCells, string tableRows, string footerRow, string chartBottom)
        {
            this.GroupHeader = groupHeader;
            this.GroupBodyTemplate = bodyTemplate;
            this.ChartTop = chartTop;
            this.ChartBottom = chartBottom;
            this.HeaderCells = headerCells;
            this.FooterRow = footerRow;
            this.TableRows = tableRows;
        }
    }
}
