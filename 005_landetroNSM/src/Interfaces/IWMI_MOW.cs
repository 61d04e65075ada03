/*
 * Implemented by every WMI management object wrapper (the *_MOW classes): the text of the WMI
 * object the wrapper's values were copied from.
 */
namespace landetro.NSM.Interfaces
{
    public interface IWMI_MOW
    {
        string ManagementObjectInfo { get; }
    }
}
