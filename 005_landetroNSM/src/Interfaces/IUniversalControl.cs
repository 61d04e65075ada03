using System.Windows.Forms;
using System.Security;

using landetro.NSM.Checks;



namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Interface that should be implemented by any UniversalControl. This gives the ability to 
    /// enable, disable, hide and show the control and to change its cursor.
    /// </summary>
    public interface IUniversalControl
    {
        /// <summary>
        /// Gets or sets whether the UniversalControl is enabled
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// Gets or sets whether the UniversalControl is visible
        /// </summary>
        bool Visible { get; set; }
        /// <summary>
        /// Gets the control
        /// </summary>
        object ControlInstance { get; }

        /// <summary>
        /// Shows the wait cursor on the control.
        /// </summary>
        void ShowWaitCursor();
        /// <summary>
        /// Shows the default cursor on the control.
        /// </summary>
        void ShowDefaultCursor();


    }
}
