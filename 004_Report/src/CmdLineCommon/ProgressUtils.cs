using System;

namespace CmdLineCommon
{
    /// <summary>
    /// Shows the progress of the program on the console.
    /// </summary>
    public static class ProgressUtils
    {
        public static ProgressInfo ProgressInfo = new ProgressInfo();

        public static void Init(string[] args)
        {
            ProgressInfo = new ProgressInfo();
        }

        public static void DisplayProgress()
        {
            ProgressInfo info = ProgressInfo;
            string line = string.Format("[{0}/{1}] {2}% {3}", info.FinishedTasks, info.TotalTasks, info.ProgressValue, info.Operation);
            if (!string.IsNullOrEmpty(info.SecondaryOperation))
                line += " - " + info.SecondaryOperation;
            Console.WriteLine(line);
        }
    }
}
