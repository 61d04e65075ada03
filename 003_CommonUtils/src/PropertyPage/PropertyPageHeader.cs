/*
 * The band at the top of a property page: a picture on the left, the page's explanation beside
 * it, and a line under both.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
    public class PropertyPageHeader : UserControl
    {
        private PictureBox pictureBox;
        private Label lblTitle;
        private Label lblLine;

        public PropertyPageHeader()
        {
            pictureBox = new PictureBox { Location = new Point(6, 8), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.CenterImage };
            lblTitle = new Label { Location = new Point(46, 8), Size = new Size(Width - 52, 36), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            lblLine = new Label { BorderStyle = BorderStyle.Fixed3D, Dock = DockStyle.Bottom, Height = 2 };
            Controls.Add(pictureBox);
            Controls.Add(lblTitle);
            Controls.Add(lblLine);
            Size = new Size(367, 52);
        }

        public Image Image
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
    }
}
