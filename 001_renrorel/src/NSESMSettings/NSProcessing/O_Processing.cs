/*
 * Resolves the "ESM Settings.Processing" configuration object through ConfigMgr.LocObj each time
 * _DObj is read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing
{
    public static class O_Processing
    {
        private const string OBJECT_ID = "ESM Settings.Processing";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
