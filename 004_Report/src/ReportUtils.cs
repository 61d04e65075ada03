/*
 * Works out where a report's generated files go: the report's own TargetPath when that folder
 * exists, otherwise a per-report folder under Config.ReportsEventsFolder named by its ID and
 * created on demand. Image and HTML file paths are built inside whichever folder wins, and layout
 * templates are read whole from disk.
 */
using System.IO;

using renrorel.Reporting;

namespace Report
{
    public class ReportUtils
    {
        /// <summary>
        /// A null item gives "". The default folder is computed, and so created, on every non-null
        /// call, even when TargetPath wins. Example: TargetPath "D:\out" that does not exist falls
        /// back to the default folder.
        /// </summary>
        public static string GetReportContainerPath(ReportHeader item)
        {
            if (item != null)
            {
                string defaultContainerPath = GetDefaultReportContainerPath(item);
                string returnPath = string.Empty;

                if(string.IsNullOrEmpty(item.TargetPath))
                    returnPath = defaultContainerPath;
                else if (!Directory.Exists(item.TargetPath))
                    returnPath = defaultContainerPath;
                else
                    returnPath = item.TargetPath;

                return returnPath;
            }
            return "";
        }

        public static string GetDefaultReportContainerPath(ReportHeader item)
        {
            if (item != null)
            {
                // The result ends with a backslash, e.g. "<ReportsEventsFolder>\42\" for ID 42.
                string defaultContainerPath = string.Format("{0}\\{1}\\",renrorel.Config.ReportsEventsFolder, item.ID.ToString());

                if (!Directory.Exists(defaultContainerPath))
                    Directory.CreateDirectory(defaultContainerPath);

                return defaultContainerPath;
            }

            return "";

        }

        public static string GetReportImageContainerPath(ReportHeader item, string fileExtension)
        {
            // fileExtension is appended as given, so it must include its dot: ".png" gives
            // "<guid>.png". With a null item the folder is "", and Path.Combine then returns just
            // the file name.
            return Path.Combine(GetReportContainerPath(item), System.Guid.NewGuid() + fileExtension);
        }

        public static string GetNewGeneratedFilePath(ReportHeader item)
        {
            // The name comes from the current local time in REPORT_FILENAME_FORMAT, so two calls
            // within the smallest unit of that format return the same path.
            return Path.Combine(GetReportContainerPath(item), System.DateTime.Now.ToString(ReportsConstants.REPORT_FILENAME_FORMAT) + ".html");
        }

        public static string GetBlankReportPath()
        {
            // Plain string concatenation with no separator added, so any separator has to come
            // from the constant.
            return (renrorel.Config.TemplatesFolder + ReportsConstants.REPORT_BLANK_PATH);
        }

        public static string LoadLayoutTemplate(string path)
        {
            string layoutTemplate = string.Empty;
            
            // Reads the whole file into one string; a missing file throws, and the using block
            // disposes the reader on every exit.
            using(StreamReader reader = new StreamReader(path))
            {
                layoutTemplate = reader.ReadToEnd();                
            }

            return layoutTemplate;
        }
    }
}
