/*
 * Report layout file paths, each beginning with a backslash, and a DateTime format that yields
 * 15-character stamps: eight date digits, a hyphen, then six time digits.
 */
namespace renrorel.Reporting
{
    public class ReportsConstants
    {
        public ReportsConstants()
        {
        }

        public static string REPORT_BLANK_PATH = @"\DefaultReportLayout\blank.html";
        public static string REPORT_FILENAME_FORMAT = "yyyyMMdd-HHmmss";
        public static string REPORT_DEFAULT_LAYOUT_PATH = @"\DefaultReportLayout\template_new.html";
        public static string REPORT_GROUP_LAYOUT_PATH = @"\DefaultReportLayout\template_group_new.html";
    }
}
