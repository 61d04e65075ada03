/*
 * A ListView that turns on optimized double buffering in its constructor, so each repaint is drawn
 * off-screen first to reduce flicker; its components container is disposed along with the control.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CommonUtils.VirtualListDoubleBuffered
{
    public class VirtualListDoubleBuffered : System.Windows.Forms.ListView
    {
        private IContainer components;

        public VirtualListDoubleBuffered()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }       

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }

}
