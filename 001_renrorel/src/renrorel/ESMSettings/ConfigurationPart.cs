/*
 * Bit flags selecting settings groups; AllSettings (0xFFFF) includes each single-group bit.
 */
namespace renrorel.ESMSettings
{
    public enum ConfigurationPart
    {
        AllSettings=0xFFFF,
        ComputerSettings=0x01,
        RuleSettings=0x02,
        FilterSettings=0x04,
        GeneralSettings=0x08
    }
}
