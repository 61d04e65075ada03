using renrorel;

namespace MiscUtils.Sync
{
    /// <summary>
    /// A named mutex shared by the program's processes. The owning thread may take it again (it must then
    /// release it as many times).
    /// </summary>
    public class SafeMutex
    {
        public const string CONFIG_MGR = "Landetro_ConfigMgr";
        public const string JOB_RUNNER_LOG = "Landetro_JobRunnerLog";
        public const string JOB_STATUS = "Landetro_JobStatus";
        public const string SYSLOG_SERVER_UDP = "Landetro_SyslogServerUdp";
        public const string SYSLOG_SERVER_TCP = "Landetro_SyslogServerTcp";

        private readonly MutexEx m_mutex;

        public SafeMutex(string name)
        {
            m_mutex = new MutexEx(name);
        }

        public void WaitOne()
        {
            m_mutex.WaitOne();
        }

        public void ReleaseMutex()
        {
            m_mutex.ReleaseMutex();
        }

        public void Release()
        {
            m_mutex.ReleaseMutex();
        }
    }
}
