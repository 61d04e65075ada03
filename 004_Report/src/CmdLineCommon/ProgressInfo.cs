namespace CmdLineCommon
{
    /// <summary>
    /// The state of a long operation: tasks done out of all tasks, percent done and what is being done.
    /// </summary>
    public class ProgressInfo
    {
        public int TotalTasks;
        public int FinishedTasks;
        public int ProgressValue;
        public string Operation = string.Empty;
        public string SecondaryOperation = string.Empty;
    }
}
