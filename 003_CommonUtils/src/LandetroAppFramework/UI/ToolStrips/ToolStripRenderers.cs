/*
 * The renderers that the context menus and the find bars of the dialogs use.
 */
using System.Windows.Forms;

namespace LandetroAppFramework.UI.ToolStrips
{
    /// <summary>
    /// Draws context menus in the system colours, with square corners.
    /// </summary>
    public class ContextMenuStripRenderer : ToolStripProfessionalRenderer
    {
        public ContextMenuStripRenderer()
            : base(new ProfessionalColorTable { UseSystemColors = true })
        {
            RoundedEdges = false;
        }
    }

    /// <summary>
    /// Draws a find bar flat, without the border line under it, so it blends with the dialog.
    /// </summary>
    public class FindToolStripRendered : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
