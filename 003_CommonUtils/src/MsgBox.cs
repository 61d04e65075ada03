/*
 * Wraps MessageBox.Show overloads so every box gets the same caption, read once from
 * renrorel.Branding's "ProductNameLong" property and cached in a static field for later calls.
 */
using System;
using System.Windows.Forms;

namespace CommonUtils
{
    public class MsgBox
    {
        /// <summary>
        /// Null until Caption is first read. A null or empty branding result is fetched again on
        /// the next read.
        /// </summary>
        private static string caption = null;
        private static string Caption
        {
            get
            {
                if (String.IsNullOrEmpty(caption))
                {
                    renrorel.Branding branding = new renrorel.Branding();
                    caption = branding.GetProperty("ProductNameLong");
                }

                return caption;
            }

        }

        // Standard
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Each overload passes its arguments straight through and adds only the cached
            // caption, so the result is MessageBox's own DialogResult.
            return MessageBox.Show(text, Caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, Caption, buttons, icon);
        }

        // With Default Button
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, Caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, text, Caption, buttons, icon, defaultButton);
        }

        // Sounds
        [System.Runtime.InteropServices.DllImport("user32.dll")]
	    public static extern void MessageBeep(int value);
    }
}
