/*
 * A note inside a property page: a small picture and a text that wraps beside it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
    public class NoteControl : UserControl
    {
        private PictureBox pictureBox;
        private Label lblTitle;

        public NoteControl()
        {
            pictureBox = new PictureBox { Location = new Point(0, 0), Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.CenterImage };
            lblTitle = new Label { Location = new Point(22, 0), Size = new Size(Width - 22, Height), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(pictureBox);
            Controls.Add(lblTitle);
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
