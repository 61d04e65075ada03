/*
 * Draws a caption that wraps to the control's width and keeps the control's height fitted to the
 * text, capped by MaxHeight. Setting Caption sizes the control to the measured text height. The
 * Resize event that follows clamps that height to MaxHeight, and every later resize measures again
 * at the new width. Paint fills the whole client area and ends the text with an ellipsis when it
 * is taller than the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CommonUtils
{
	/// <summary>
	/// Label that sizes its height to the text it shows.
	/// </summary>
	/// <remarks>
	/// To automatically adjust the height of the user control based on the
	/// actual height of the label text, set MaxHeight to a huge number (like 1000).
	/// </remarks>
	public class AutoLabel : UserControl
	{
		public AutoLabel()
		{
			InitializeComponent();

			// Not a tab stop
			this.TabStop	= false;	
			// Set defaults
			maxHeight		= 30;
			Caption			= "AutoLabel";
		} 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;		
		private string text;		
		private int maxHeight;


		[ Localizable( true ),
		Browsable( true ) ]
		public string Caption
		{
			get{return text;}
			// The height is set here without the cap; the Resize handler this triggers then lowers
			// it to MaxHeight when needed.
			set{
				text = value;
				// set the height to the required height when the user changes the text
				this.Height = RequiredHeight;
				// update the UI
				this.Refresh();
			}
		} 

		public int MaxHeight
		{
			get{return maxHeight;}
			// Only repaints; a new limit takes effect at the next resize or caption change.
			set{
				maxHeight = value;
				// update the UI
				this.Refresh();
			}
		} 

		/// <summary>
		/// Measures with the current Width as the wrap width, so a narrower control gives more
		/// lines and a taller result. The cast drops the fractional part of the height.
		/// </summary>
		private int RequiredHeight 
		{
			get{
				Graphics		g;
				SizeF			sizef;

				g = CreateGraphics();
				sizef = g.MeasureString( Caption , Font , Width );
				g.Dispose();

				return (int) sizef.Height;
			}
		}

		private void AutoLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Any exception while drawing is caught, so that paint pass ends without text instead
			// of throwing.
			try {
				Rectangle rect;
				StringFormat stringformat;

                rect = new Rectangle( 0 , 0 , Width , Height );

                // set how to trim the text
                stringformat = new StringFormat();
                stringformat.Trimming = StringTrimming.EllipsisCharacter;

                // draw the text
                e.Graphics.DrawString(Caption, Font, SystemBrushes.WindowText, rect, stringformat );
                stringformat.Dispose();
            } catch {}
		}

		private void AutoLabel_Resize(object sender, System.EventArgs e)
		{
			// decide if the user control needs to adjust its height
			int height = Math.Min( RequiredHeight , MaxHeight );

			// set the user control height
			if ( height != Height )
				Height = height;

			// update the UI
			Refresh();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		private void InitializeComponent() {
			// 
			// AutoLabel
			// 
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name			= "AutoLabel";
			this.Resize	+= new System.EventHandler(this.AutoLabel_Resize);
			this.Paint	+= new System.Windows.Forms.PaintEventHandler(this.AutoLabel_Paint);
			this.ResumeLayout( false );
            

		}
		#endregion
	}
}
