/*
 * Starts another program of the product, optionally waiting until it ends.
 */
using System;

namespace MiscUtils.Process
{
    public static class ProcessUtils
    {
        /// <summary>
        /// Starts fileName with the arguments; with waitForExit it returns only when the program
        /// has ended. False, with the reason logged, when the program could not be started.
        /// </summary>
        public static bool StartProcess(string fileName, string arguments, bool waitForExit)
        {
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(fileName, arguments))
                {
                    if (waitForExit && process != null)
                        process.WaitForExit();
                }
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Cannot start {0}: {1}", fileName, ex.Message);
                return false;
            }
        }
    }
}
