using System;
using System.IO;

namespace renrorel
{
    /// <summary>
    /// Program-wide values: the logging level, the credentials of the licence key service and this installation's
    /// build number and id.
    /// </summary>
    public class GlobalConfig
    {
        /// <summary>Log every check of the settings refresh.</summary>
        public static bool VerboseLogging = false;

        /// <summary>The licence key service's user name and password, encrypted. None ship with this build.</summary>
        public static string LandetroKey_User = "";
        public static string LandetroKey_Pass = "";

        public string BuildNumber
        {
            get { return typeof(GlobalConfig).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>The id of this installation, made on first use and kept in the General folder (not in the
        /// settings, which are exported to and imported from other installations).</summary>
        public string InstallationGuid
        {
            get
            {
                string file = Config.GeneralFolder + "\\installation.id";
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Config.GeneralFolder);
                    File.WriteAllText(file, Guid.NewGuid().ToString());
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }
}
