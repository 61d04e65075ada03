using renrorel.ESMSettings;

namespace renrorel
{
    /// <summary>
    /// The licensing settings of this installation (toolcfg_licensing.xml in the Data folder).
    /// </summary>
    public class Licensing
    {
        /// <summary>
        /// The licence key as entered; empty when none is.
        /// </summary>
        public string LicenseKey
        {
            get { return ESMSettingsManager.LoadLicenseKey(Config.DataFolder); }
        }
    }
}
