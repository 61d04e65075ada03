/*
 * Declares the answers a confirmation prompt may return and the callback that returns them.
 */
using System.Xml.Serialization;
using System.Windows.Forms;


namespace renrorel.ProfilesSettings
{
    public enum ActionType
    {
        Yes,
        YesToAll,
        No,
        NoToAll
    }
    public delegate ActionType ConfirmationCallback(ConfirmType type, string name);
}
