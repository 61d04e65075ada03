/*
 * The check box pictures of the check trees and of the multi-check list. Their .resx image lists hold blank
 * placeholders, which leave the check states unseen: the states are drawn here as the system draws check boxes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
    internal static class CheckStateImages
    {
        /// <summary>
        /// Fills the list with one check box picture per state, in the order given (the list's indexes are the states).
        /// </summary>
        public static void Draw(ImageList images, params ButtonState[] states)
        {
            images.Images.Clear();
            foreach (ButtonState state in states)
            {
                Bitmap image = new Bitmap(images.ImageSize.Width, images.ImageSize.Height);
                using (Graphics graphics = Graphics.FromImage(image))
                    ControlPaint.DrawCheckBox(graphics, 1, 1, image.Width - 3, image.Height - 3, state);
                images.Images.Add(image);
            }
        }
    }
}
