/*
 * Names of the named mutexes (MiscUtils.Sync.SafeMutex) that guard the check tree file and the
 * last-run list of the checks.
 */
namespace landetro.NSM
{
    public static class MutexNames
    {
        public const string CHECK_MONITORING = "Landetro_NSM_CheckMonitoring";
        public const string CHECK_LAST_RUN = "Landetro_NSM_CheckLastRun";
    }
}
