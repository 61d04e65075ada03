/*
 * Converts an HTML file to PDF by running the converter executable named in Config with print
 * media styles, then writes the run time and outcome to the console. Failure is never thrown or
 * returned, only printed.
 */
using System;
using System.Linq;
using System.Diagnostics;
using renrorel;

namespace CommonUtils.Reporter
{
    public class PDFConverterUtils
    {
        static string WKHTML_ERROR = "Error: ";


        public static void SimpleConvert( string sourceFile, string outputFile )
        {
            string app = Config.WkhtmltopdfApplication;
            if( System.IO.Path.DirectorySeparatorChar == '/' )
            {
                // the converter is no Mono program: it reads the paths as they are, so the program's backslashes become slashes
                sourceFile = sourceFile.Replace( '\\', '/' );
                outputFile = outputFile.Replace( '\\', '/' );
            }
            string args = String.Format( "--print-media-type --enable-local-file-access \"{0}\" \"{1}\"", sourceFile, outputFile );

            ProcessStartInfo si = new ProcessStartInfo( app, args );
            si.WorkingDirectory = Config.WkhtmltopdfFolder;

            si.CreateNoWindow = true;
            si.UseShellExecute = false;
            si.RedirectStandardError = true;

            DateTime startTime = DateTime.Now;
            string errors;
            using( Process p = new Process() )
            {
                p.StartInfo = si;
                p.Start();

                // Standard error is read to the end before waiting, so the child cannot block on a
                // full pipe while this thread waits for it to exit.
                errors = p.StandardError.ReadToEnd();

                p.WaitForExit();
            }
            DateTime endTime = DateTime.Now;
            Console.WriteLine( String.Format( "Duration: {0}", endTime.Subtract( startTime ).Duration() ) );

            if( errors.Contains( WKHTML_ERROR ) )
            {
                // Only the text from the first "Error: " onward is printed.
                string err = errors.Substring( errors.IndexOf( WKHTML_ERROR ) );
                Console.WriteLine( err );
            }
            else
            {
                Console.WriteLine( "Report generation succeeded! " );
            }
        }
    }
}
