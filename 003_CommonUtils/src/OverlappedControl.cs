/*
 * Holds a collection of panels and shows one of them at a time, filling the control.
 * ActivatePanel(Panel) docks the given panel, makes it visible and brings it to the front. The
 * index overload hides the current panel before doing the same. AddNewPanel adds a panel to both
 * Panels and Controls and activates it, and PanelIndex maps between positions in Panels and the
 * active panel. In design mode the control paints a centered text beneath whichever panel is on
 * top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Design Time Overlapped Panels User Control
	/// </summary>
	[Designer(typeof(OverlappedControlDesigner))]
	[ToolboxItem(true)]
	public class OverlappedControl : System.Windows.Forms.UserControl
	{
		private PanelsCollection	panels;
		/// <summary>
		/// Null until a panel is activated; shared by both ActivatePanel overloads and PanelIndex.
		/// </summary>
		private Panel				activePanel;
		private System.ComponentModel.IContainer components;
		int activePanelIdx = -1;
		
		/// <summary>
		/// Create a new user control
		/// </summary>
		public OverlappedControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			panels = new PanelsCollection( this );
		}

		/// <summary>
		///		Collection of panels that can be overlapped
		/// </summary>
		[Browsable(true), Category("Panels"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PanelsCollection Panels
		{
			get
			{
				return panels;
			}
		}
		
		/// <summary>
		///		Gets the index of the active panel
		/// </summary>
		[Browsable(true), Category("Panels")]
		public int PanelIndex
		{
			get
			{
				 // Derived from the active panel, not from the stored index.
				 return panels.IndexOf( activePanel );
			}
			set
			{
				activePanelIdx = value;
				// With an empty collection or an out-of-range index, the active panel stays as it
				// is and is only shown again.
				if( panels.Count == 0 )
					ActivatePanel( -1 );
				else
					ActivatePanel( value );
			}
		}

		/// <summary>
		///		Activates specified panel
		/// </summary>
		public void ActivatePanel( Panel panel )
		{
			// Does not hide the previously active panel. The new one covers it because it is
			// docked Fill and brought to the front.
			this.activePanel = panel;
			if( activePanel != null )
			{
				activePanel.Parent	= this;
				// we need this since it is not added by the code gen
				if( !Contains( activePanel ) )
				{
					Container.Add( activePanel );
				}
				activePanel.Dock	= DockStyle.Fill;
				activePanel.Visible	= true;
				activePanel.BringToFront();
			}

			// inform the change to the running instance
			if( activePanel != null )
				activePanel.Invalidate( );
			else
				Invalidate( );
		}

		/// <summary>
		///		Activates the panel indicated by the specified index
		/// </summary>
		public void ActivatePanel( int index )
		{
			// An out-of-range index skips the swap, so the current panel is activated again
			// unchanged.
			if( index >= 0 && index < panels.Count )
			{
				// If there is an active panel in view then hide it
				if(this.activePanel != null)
				{
					this.activePanel.Visible = false;
				}
				// Make the indexth panel active
				this.activePanel = panels[index];
			}
			// show the active panel
			ActivatePanel( activePanel );
		}
		
		/// <summary>
		///		Overrides the base onpaint, and paints only if designer mode
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			// draw only if designmode
			if( this.DesignMode )
			{
				// draw a text saying we have no panels
				SizeF textSize	= e.Graphics.MeasureString("No panels.",this.Font);
				// Centers the text. Example: in a 200-wide control, text 60 wide starts at x = 70.
				// The text is drawn whenever in design mode, and an active panel docked on top
				// hides it.
				RectangleF textRect = new RectangleF((this.Width - textSize.Width)/2,(this.Height-textSize.Height)/2,textSize.Width, textSize.Height);
				e.Graphics.DrawString("No panels.", this.Font,SystemBrushes.GrayText,textRect);
			}
		}
		
		/// <summary>
		///		Invalidates if it is designmode
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			// Repainting on resize keeps the design-mode text centered.
			base.OnResize( e );

			// invalidate only if in designmode
			if( this.DesignMode )
			{
				Invalidate();
			}
		}
		
		/// <summary>
		///		Adds a new panel
		/// </summary>
		public void AddNewPanel()
		{
			// create a new panel
			Panel panel = new Panel();

			// add it 
			AddNewPanel( panel );
		}

		/// <summary>
		///		Adds a new panel
		/// </summary>
		public void AddNewPanel( Panel panel )
		{
			// add the panel
			Panels.Add(panel);
			
			// add the panel
			Controls.Add( panel );

			// show the panel
			ActivatePanel( panel );		
		}

		#region Component Designer generated code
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
