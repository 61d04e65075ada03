/*
 * String and stream extension helpers for logging, null handling, file checks and temporary
 * folders. Messages are formatted with string.Format and sent to LANDETROLog.LogInfo plus Trace or
 * the console. GetTMPFolder creates a GUID-named folder under the user's Personal folder, and
 * DeleteTMPFolders later removes matching folders left untouched for two hours.
 */
namespace Report
{
    using System;

using System.IO;
using System.Diagnostics;
using ESMReport.Properties;

    public static class REx
    {
        public static void DbgT(this string message, params object[] args)
        {
            // Blank or whitespace messages are dropped before formatting, so nothing is traced or
            // logged for them.
            if (string.IsNullOrWhiteSpace(message)) { return; }

            // A placeholder such as {1} with only one argument makes string.Format throw
            // FormatException.
            var transformed = string.Format(message, args);

            System.Diagnostics.Trace.WriteLine(transformed);

            LANDETROLog.LogInfo(transformed);
        }

        public static string Echo(this string s, params object[] args)
        {
            if (string.IsNullOrWhiteSpace(s)) { return s; }

            var transformed = s;
            // Only an explicitly null args array skips formatting; calling with no arguments gives
            // an empty params array, so formatting still runs.
            if (args != null)
            {
                transformed = string.Format(s, args);
            }

            LANDETROLog.LogInfo(transformed);
            Console.WriteLine(transformed);

            return transformed;
        }

        public static string EnsureNotNull(this string s)
        {
            if (null == s)
            {
                return string.Empty;
            }

            return s;
        }

        public static void SafeWrite(this StreamWriter outputWriter, string value)
        {
            // A null writer makes the call a no-op instead of throwing.
            if (null == outputWriter)
            {
                return;
            }

            outputWriter.Write(value);
        }

        public static string CheckFile(this string file, bool throwIfNotFound = true)
        {
            // A missing file is always reported on the console; with throwIfNotFound false the
            // same path is returned anyway.
            if (!File.Exists(file))
            {
                var msg = string.Format("File not found: {0}", file);
                Console.WriteLine(msg);
                if (throwIfNotFound)
                {
                    throw new FileNotFoundException(file);
                }
            }

            return file;
        }



        public static string Ensure(this string path)
        {
            // CreateDirectory also creates missing parent folders, and the path is returned so
            // calls can be chained.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }



        public static string GetNewTmpFile(this string tmpFolder)
        {
            var tmpFile = string.Empty;

            // The name is the GUID text with any braces removed and no extension; only the folder
            // is created here, never the file.
            var baseName = Guid.NewGuid().ToString();
            baseName = baseName.Replace("{", string.Empty);
            baseName = baseName.Replace("}", string.Empty);
            tmpFile = Path.Combine(tmpFolder.Ensure(), baseName);

            return tmpFile;
        }



        // We need to create the test file in a place where we do not create a folder that can't be deleted in the future.
        public static string GetTMPFolder(string prefix = "TMP_R_")
        {
            // Example: the default prefix gives Personal\TMP_R_<guid>, which DeleteTMPFolders
            // later matches with the pattern TMP_R_*.
            var appPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = prefix + System.Guid.NewGuid().ToString();
            path = path.ToString().Replace("{", string.Empty);
            path = path.ToString().Replace("}", string.Empty);
            path = Path.Combine(appPath, path);
            path.Ensure();

            return path;
        }



        public static void DeleteTMPFolders()
        {
            // Recursively deletes each directory directly under Personal whose name matches the
            // pattern and whose LastWriteTime is at least two hours old.
            var eraseFolders = new Action<string>(arg =>
            {
                if (string.IsNullOrWhiteSpace(arg)) { return; }

                var appPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Example: run at 14:00, a folder last written at 12:30 is kept and one written at
                // 11:59 is deleted.
                var deleteDate = DateTime.Now.AddHours(-2);

                foreach (var dir in Directory.GetDirectories(appPath, arg))
                {
                    // The per-directory try lets one failing folder be logged while the remaining
                    // matches are still tried.
                    try
                    {
                        var directory = new DirectoryInfo(dir);
                        if (directory.LastWriteTime > deleteDate)
                        {
                            continue;
                        }

                        directory.Delete(true);
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogException(ex);
                    } // One directory caused troubles
                }
            });

            // Each pattern has its own try, so a failure for the first pattern still lets the
            // second run.
            try
            {
                eraseFolders("TMP_LANDETRO_Reports_*");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            try
            {
                eraseFolders("TMP_R_" + "*");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }


    }
}
