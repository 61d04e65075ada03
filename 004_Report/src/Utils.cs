/*
 * Static helpers for a report tool: they push progress to ProgressUtils, write console messages,
 * replace slashes in strings, build an inline CSS block for HTML reports, and save and load a
 * Report object as XML. All progress calls share one static ProgressInfo that is overwritten on
 * every call. LoadReportInfo reads the XML format that SaveReportInfo writes, and both log
 * failures instead of throwing them to the caller.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using DLib;

using CmdLineCommon;

namespace Report
{
    public class Utils
    {
        /// <summary>
        /// One instance is reused by every DisplayProgressInfo call, so each call replaces the
        /// values set by the previous one.
        /// </summary>
        static private ProgressInfo progressInfo = new ProgressInfo();

        /// <summary>
        /// Display the progress to the standard output.
        /// </summary>
        public static void DisplayProgressInfo(int totalTasks, int finishedTasks, int progressValue,
            string operation, string secondaryOperation)
        {
            // Try to fit this function with the ProgressInfo mechanism
            progressInfo.TotalTasks = totalTasks;
            progressInfo.FinishedTasks = finishedTasks;
            progressInfo.ProgressValue = progressValue;
            progressInfo.Operation = operation;
            progressInfo.SecondaryOperation = secondaryOperation;
            // The shared instance is handed to ProgressUtils before DisplayProgress is called, so
            // the display uses the values set just above.
            ProgressUtils.ProgressInfo = progressInfo;
            
            // Display progress.
            ProgressUtils.DisplayProgress();
        }

        public static void ShowMessage(string message)
        {
            Console.WriteLine(message);
        }

        public static String SanitizeString(String str)
        {
            // Double slashes are replaced first, so "a//b" becomes "a-b" rather than "a--b". A
            // null argument throws at Contains.
            if (str.Contains("//"))
            {
                str = str.Replace(@"//", @"-");
            }

            if (str.Contains("/"))
            {
                str = str.Replace(@"/", @"-");
            }

            // Backslashes also become dashes, so "x\y/z" ends as "x-y-z".
            if (str.Contains(@"\"))
            {
                str = str.Replace(@"\", "-");
            }

            return str;
        }

        public static string CreateStyle()
        {
            // Builds a single <style> element as one string. Empty rules such as .importance{}
            // only declare the class names and give them no styling.
            string m_strReportStyle = "<style>";
            m_strReportStyle += "thead{background-color:rgb(192,192,192);font-family: tahoma;font-size: 12px;font-weight: bold;text-align:center;}";
            m_strReportStyle += "table{font-family: tahoma;font-size: 12px;width:100%;border-width:1px;border-style:solid;border-collapse:collapse}";
            m_strReportStyle += "td{border-width:1px;border-style:solid;}";
            m_strReportStyle += "tr{border-width:1px;border-style:solid;}";
            m_strReportStyle += "hr{height:1px;border-width:1p;border-style:solid;color:#000000}";

            m_strReportStyle += ".ruleName{width:150px}";
            m_strReportStyle += ".importance{}";
            m_strReportStyle += ".logfiles{}";
            m_strReportStyle += ".conditions{}";
            m_strReportStyle += ".actions{}";

            // The logo is a relative URL, so it resolves against the location of the HTML page
            // that embeds this style.
            m_strReportStyle += ".logoAndTitle{text-align:right;background-image:url(logo_reports.png);background-repeat:no-repeat;font-family: tahoma;font-size: 22px;font-weight: bold;height:40px}";
            m_strReportStyle += ".secondTitle{text-align:right;background-repeat:no-repeat;font-family: tahoma;font-size: 22px;font-weight: bold;height:40px}";
            m_strReportStyle += ".tableTitle{text-align:left;background-repeat:no-repeat;font-family: tahoma;font-size: 22px;font-weight: bold;height:40px}";



            m_strReportStyle += ".ruleFolderTableLink{text-align:right;background-repeat:no-repeat;font-family: tahoma;font-size: 14px;font-weight: bold;height:40px}";


            m_strReportStyle += ".profileName{font-family: tahoma;font-size: 14px;font-weight: bold;text-align:center;}";
            m_strReportStyle += ".evaluationWarning{ font-family: tahoma;font-size: 12px; color:red }";
            m_strReportStyle += ".noDataWarning{ font-family: tahoma;font-size: 12px; font-style: italic; text-align: center }";

            m_strReportStyle += "</style>";
            return m_strReportStyle;
        }

        public static void SaveReportInfo(Report reportInfo, string m_reportInfoFile)
        {
            try
            {
                LANDETROLog.LogInfo("Save report information to file");

                // StreamWriter creates the file or overwrites an existing one.
                using (StreamWriter writer = new StreamWriter(m_reportInfoFile))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Report));
                    serializer.Serialize(writer, reportInfo);
                    writer.Close();
                }
            }
            catch (System.Exception e)
            {
                // Any failure is only logged and then swallowed, so the caller gets no sign that
                // the save did not happen.
                LANDETROLog.LogError("Failed to save report information to fie: {0}, {1}",
                                        m_reportInfoFile, e.Message);
            }
        }

        /// <summary>
        /// On success this returns the deserialized Report. On any failure it logs the error and
        /// returns the reportInfo argument unchanged, so that argument acts as a fallback value.
        /// </summary>
        public static Report LoadReportInfo(Report reportInfo, string m_reportInfoFile)
        {
            try
            {
                LANDETROLog.LogInfo("Load " + "{0}", m_reportInfoFile);

                using (StreamReader reader = new StreamReader(m_reportInfoFile))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Report));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With DTD processing prohibited and no resolver, a file that contains a DTD
                    // raises an XmlException. The catch below handles it, and the fallback is
                    // returned.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    {
                        reportInfo = (Report)serializer.Deserialize(xmlReader);
                    }
                    reader.Close();
                }
            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError("Failed to load report information from file: {0}, {1}",
                                    m_reportInfoFile, e.Message);
            }

            return reportInfo;
        }


    }
}
