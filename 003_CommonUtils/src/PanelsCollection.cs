/*
 * The panels that an OverlappedControl stacks, in the order they were added; PanelIndex and
 * ActivatePanel(int) address them by that order.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CommonUtils
{
	/// <summary>
	/// Typed list of the panels of one OverlappedControl.
	/// </summary>
	public class PanelsCollection : CollectionBase
	{
		private OverlappedControl owner;

		public PanelsCollection( OverlappedControl owner )
		{
			this.owner = owner;
		}

		public Panel this[ int index ]
		{
			get { return (Panel)List[index]; }
		}

		public int Add( Panel panel )
		{
			return List.Add( panel );
		}

		/// <summary>
		/// -1 when the panel is not in the collection, null included.
		/// </summary>
		public int IndexOf( Panel panel )
		{
			return List.IndexOf( panel );
		}
	}

	/// <summary>
	/// Design-time designer of OverlappedControl: the control is a container, so panels can be
	/// dropped on it.
	/// </summary>
	public class OverlappedControlDesigner : ParentControlDesigner
	{
	}
}
