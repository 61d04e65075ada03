/*
 * Draws a list box whose rows each show their text on the left and a fixed number of right-aligned
 * check boxes. Each column is toggled on its own by a left click or by Space. The mouse, key and
 * paint handlers share a few index fields: the hovered row and column choose a highlight image,
 * and the selected column decides where the focus rectangle is drawn and where Space acts. Every
 * toggle goes through the row's CheckItem, repaints only the small area around that box and raises
 * OnChange. Rows are CheckItem objects stored in the base ListBox items and reached through the
 * nested ObjectCollection wrapper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CommonUtils
{
	public class MultiCheckListBox : ListBox
	{
		/// <summary>
		/// The images come from the resource stream, and their order must match the CheckImages
		/// enum, because the enum values are used as indices into this list.
		/// </summary>
		private System.Windows.Forms.ImageList imageListChecks;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Raised after each single toggle made by a click or by Space; setting a check through
		/// CheckItem from code never raises it.
		/// </summary>
		public event OnChangeDelegate OnChange;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiCheckListBox));
			this.imageListChecks = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageListChecks
			// 
			this.imageListChecks.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListChecks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListChecks.ImageStream")));
			this.imageListChecks.TransparentColor = System.Drawing.Color.Transparent;

		}

		/// <summary>
		/// Rows created by Add(string) get this many columns. _Size is the side of the square check
		/// image in pixels, and _Spacing is the extra width each column reserves.
		/// </summary>
		private int _ColumnsCout	= 2;
		private int	_Size			= 16;
		/// <summary>
		/// Each column takes _Spacing + _Size = 51 pixels counted from the row's right edge, and
		/// the box is inset by _Spacing / 3 = 11. Example: with a 200-pixel row and 2 columns,
		/// column 0 starts at 200 - 2*51 + 11 = 109 and column 1 at 200 - 51 + 11 = 160.
		/// </summary>
		private int _Spacing		= 35;

		public MultiCheckListBox()
		{
			InitializeComponent();
			CheckStateImages.Draw(imageListChecks, ButtonState.Checked, ButtonState.Normal, ButtonState.Checked | ButtonState.Inactive, ButtonState.Inactive, ButtonState.Checked | ButtonState.Pushed, ButtonState.Pushed);
			// Double buffering reduces flicker from the many small repaints made on hover and on
			// click.
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			//  initialize items collection holder
			_Items = new ObjectCollection(this);

			//  initialize listbox properties
			this.DrawMode = DrawMode.OwnerDrawFixed;
			// A row height of 17 leaves room for the 16-pixel check images; OwnerDrawFixed makes
			// the DrawItem handler paint every row.
			this.ItemHeight = 17;

			//  hook up event handlers
			this.DrawItem += new DrawItemEventHandler(MultiCheckListBox_DrawItem);
			// A left click on a row first repaints the box in the previously selected column. For
			// the check rectangle that contains the point, it makes that column selected, flips
			// the box through the bool indexer, repaints it and raises OnChange. A click on the
			// row text only changes the list selection.
			this.MouseDown += new MouseEventHandler(MultiCheckListBox_MouseDown);
			// Entering a new box clears the old highlight and repaints the new one at once. Moving
			// off every box, including below the last row, clears the highlight through
			// UpdateOldHOverRect.
			this.MouseMove += new MouseEventHandler(MultiCheckListBox_MouseMove);
			// Left and Right both move the selected column one step to the right. Space flips the
			// selected row's box in that column.
			this.KeyDown += new KeyEventHandler(MultiCheckListBox_KeyDown);

			// initialize helping fields
			this._HOverIndex	= -1;
			// -1 means no hovered check; UpdateItem treats a negative row as nothing to repaint.
			this._HOverColumn	= -1;
			this._SelectedColumn = 0;
			this._SelectedItem	= -1;
		}

		#region Override Methods

		/// <summary>
		///     Handle drawing of each item
		/// </summary>
		private void MultiCheckListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// e.Index is -1 when the list is empty. The wrapper indexer returns null for that
			// index and for entries that are not CheckItem, so such rows are left unpainted.
			CheckItem Item = _Items[e.Index];

			if(Item != null)
			{
				DrawBackground(e);
				DrawText(Item, e);
				DrawChecks(Item, e);
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>Draw the background with control color</summary>
		private void DrawBackground(DrawItemEventArgs e)
		{
			using (SolidBrush Brush = new SolidBrush(this.BackColor))
				e.Graphics.FillRectangle(Brush, e.Bounds);
		}

		/// <summary>Draw item text</summary>
		private void DrawText(CheckItem item, DrawItemEventArgs e)
		{
			using (SolidBrush Brush = new SolidBrush(this.ForeColor))
				e.Graphics.DrawString(item.Text, e.Font, Brush, e.Bounds);
		}

		/// <summary>Draw check marks</summary>
		private void DrawChecks(CheckItem item, DrawItemEventArgs e)
		{
			// Every column draws its image, but the focus rectangle is drawn only on the focused
			// row and only around the selected column.
			for (int Column = 0; Column < _ColumnsCout; Column++)
			{
				//  get the rectangle for checkbox
				Rectangle ImgRect = GetItemCheckRectangle(e.Index, Column);

				//  draw checkbox depending on check state
				e.Graphics.DrawImage(imageListChecks.Images[GetCheckItemImageIndex(e.Index, Column, item)], ImgRect);

				//  check for focus and draw focus rectangle if needed
				if ((e.State & DrawItemState.Focus) == DrawItemState.Focus && Column == _SelectedColumn)
				{
					ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(ImgRect.Left - 1, ImgRect.Top, ImgRect.Width + 1, ImgRect.Height - 1));
				}
			}
		}

		/// <summary>Return the rectangle of check item depending on item index and column</summary>
		private Rectangle GetItemCheckRectangle(int index, int column)
		{
			//  get the rectangle of the listbox item
			Rectangle ItemRect = GetItemRectangle(index);

			//  define check item width
			int CheckItemWidth = _Spacing + _Size;

			//  check left position
			int Left = ItemRect.Width - (_ColumnsCout - column) * CheckItemWidth;

			//  define check rectangle
			Rectangle CheckRect = new Rectangle(Left + _Spacing / 3, ItemRect.Top, _Size, _Size);

			//  return
			return CheckRect;
		}

		/// <summary>inflate rectangle for area above checkbox</summary>
		private Rectangle InflateRectangle(Rectangle rect)
		{
			// Widens the area 5 pixels to the left and keeps the right edge where it was, so the
			// repaint also covers the focus rectangle drawn one pixel left of the image.
			return new Rectangle(rect.Left - 5, rect.Top, rect.Width + 5, rect.Height);
		}

		#endregion

		#region Hit Test Methods
		//  image types
		enum CheckImages
		{
			/// <summary>
			/// These values double as indices into imageListChecks, so this order must follow the
			/// image order in the resource stream.
			/// </summary>
			Checked,
			Unchecked,
			MiddleCheck,
			Disabled,
			HOverChecked,
			HOverUnchecked
		}

		/// <summary>Get chack image item to draw depending on index and checkstate</summary>
		private int GetCheckItemImageIndex(int index, int column, CheckItem item)
		{
			//  handle unenabled state
			if (!this.Enabled)
				return (int)CheckImages.Disabled;

			//  handle hot checks
			if (_HOverIndex == index && _HOverColumn == column)
			{
				//  hot checks
				switch (item[true, column])
				{
					// A hovered box uses the highlight images. Indeterminate has no highlighted
					// image and keeps MiddleCheck.
					case CheckState.Checked:
						return (int)CheckImages.HOverChecked;
					case CheckState.Unchecked:
						return (int)CheckImages.HOverUnchecked;
					case CheckState.Indeterminate:
						return (int)CheckImages.MiddleCheck;
				}
			}

			//  regular checks
			switch (item[true, column])
			{
				case CheckState.Checked:
					return (int)CheckImages.Checked;
				case CheckState.Unchecked:
					return (int)CheckImages.Unchecked;
				case CheckState.Indeterminate:
					return (int)CheckImages.MiddleCheck;
			}

			// Reached only for a state value outside the three CheckState members.
			return (int)CheckImages.Unchecked;
		}
		#endregion

		#region Internal Item Collection holders
		/// <summary>Define a checkbox item class</summary>
		public class CheckItem
		{
			/// <summary>
			///		Sets item text and number of columns and initializes items
			///		item text can be set only at construction
			/// </summary>
			public CheckItem(string text, int columns)
			{
				_Text		= text;
				// New CheckState elements default to Unchecked (value 0), so every column starts
				// unchecked. A later ColumnsCount change resizes the array.
				_Checks		= new CheckState[columns];
			}

			/// <summary>
			///		Return the text currently associated to this item
			/// </summary>
			public override string ToString()
			{
				return Text;
			}

			// fields
			string			_Text;
			internal CheckState[]	_Checks;

			/// <summary>
			///		The text associated to this item
			/// </summary>
			public string Text
			{
				get{return _Text;}
				set{_Text = value;}
			}

			/// <summary>
			///		Get or set the state of the checkbox at the specified column.
			///		true to set the item to the checked state; otherwise false.
			/// </summary>
			public bool this[int column]
			{
				// Reading treats Indeterminate as checked, and writing stores only Checked or
				// Unchecked. So item[c] = !item[c] turns Indeterminate into Unchecked.
				get {return (_Checks[column] == CheckState.Checked || _Checks[column] == CheckState.Indeterminate);}
				set {_Checks[column] = (value) ? CheckState.Checked : CheckState.Unchecked;}
			}

			/// <summary>
			///		Get or set the state of the checkbox at the specified column.
			///		CheckState.Checked, CheckState.Unchecked, or CheckState.Indeterminate.
			/// </summary>
			public CheckState this[bool triState, int column]
			{
				// The bool argument only selects this overload and is never read; the indexer
				// reads and writes the raw three-state value.
				get {return _Checks[column];}
				set {_Checks[column] = value;}
			}
		}

		/// <summary>
		///		Define a collection for holding the ListBox items
		/// </summary>
		public class ObjectCollection
		{
			//  field
			private ListBox _Box;

			public ObjectCollection(ListBox box)
			{
				// Holds no items of its own. Every call is forwarded to the wrapped ListBox's
				// Items, so the rows added here are the ones the ListBox paints and indexes.
				_Box = box;
			}

			/// <summary>Add a new item to the listbox with default check values</summary>
			public void Add(CheckItem item)
			{
				//  create a new checkbox item
				_Box.Items.Add(item);
			}

			/// <summary>Remove a specified item from the listbox</summary>
			public void Remove(CheckItem item)
			{
				//  remove specified item
				_Box.Items.Remove(item);
			}

			/// <summary>Clear all itmes from the collection</summary>
			public void Clear()
			{
				//  clear item collection
				_Box.Items.Clear();
			}

			/// <summary>Get or set a specific item at the specified index</summary>
			public CheckItem this[int index]
			{
				get
				{
					CheckItem Item = null;
					// An out-of-range index, or an entry that is not a CheckItem, gives null
					// instead of an exception.
					if (index >= 0  && index < _Box.Items.Count)
						Item = _Box.Items[index] as CheckItem;
					return Item;
				}
				set
				{
					// Writes to an out-of-range index are ignored without notice.
					if (index >= 0  && index < _Box.Items.Count)
						_Box.Items[index] = value;
				}
			}

			/// <summary>Return the count of items</summary>
			public int Count
			{
				get
				{
					return _Box.Items.Count;
				}
			}

		}

		//  internal collection for holding the items
		private ObjectCollection		_Items;
		//  Property for holding items collection
		public ObjectCollection Items
		{
			get
			{
				return _Items;
			}
		}

		//  custom wrapper for adding to items collection
		public void Add(string itemText)
		{
			// Uses the column count in force at this call; a later ColumnsCount change resizes
			// this item.
			CheckItem item = new CheckItem(itemText, this._ColumnsCout);
			Items.Add(item);
		}
		#endregion

		#region Custom Properties

		//  property to get/set number of columns
		public int ColumnsCount
		{
			get {return _ColumnsCout;}
			// The number is stored, each row's checks are resized to it (new columns unchecked), and
			// a selected column outside the new count goes back to 0. Nothing is repainted here, and
			// drawing and hit tests use the new count from then on.
			set
			{
				_ColumnsCout = value; if (_SelectedColumn >= value) _SelectedColumn = 0;
				foreach (object Row in base.Items)
					if (Row is CheckItem) Array.Resize(ref ((CheckItem)Row)._Checks, value);
			}
		}

		#endregion

		#region Hot Check Property

		//  fields for mouse hovering
		private int		_HOverIndex;
		private int		_HOverColumn;
		/// <summary>
		/// Shared by all rows. It starts at 0 and marks the column that Space flips and the focus
		/// rectangle frames.
		/// </summary>
		private int		_SelectedColumn;
		private int		_SelectedItem;

		#endregion

		#region Mouse and Key Event Handlers
		/// <summary>Handle mouse click</summary>
		private void MultiCheckListBox_MouseDown(object sender, MouseEventArgs e)
		{
			//  apply click only for left mouse button
			if (e.Button != MouseButtons.Left)
				return;

			//  get mouse point
			Point MousePoint = new Point(e.X, e.Y);

			//  get the indes of the item that was clicked
			int Index = this.IndexFromPoint(MousePoint);

			//  for valid indexes
			if (Index >= 0)
			{
				//  get corresponding item
				CheckItem Item = Items[Index];

				//  get item rectangle depending on index and selected column
				Rectangle CheckRect = GetItemCheckRectangle(Index, _SelectedColumn);

				//  update helper fields
				_SelectedItem = Index;

				//  invalidate only this item
				this.Invalidate(InflateRectangle(CheckRect));

				//  iterate over all columns
				for (int i = 0; i < _ColumnsCout; i++)
				{
					//  store rectangle for checkbox
					Rectangle CheckItemRect = GetItemCheckRectangle(Index, i);

					//  if mouse clicked in check area, swap checks
					if (CheckItemRect.Contains(MousePoint))
					{
						//  update helper fields
						_SelectedColumn = i;

						//  swap check state
						Item[i] = !Item[i];

						//  invalidate only this item
						this.Invalidate(InflateRectangle(CheckItemRect));

						// do on change
						DoOnChange();
					}
				}

				//  update
				this.Update();
			}
		}

		/// <summary>Handle mouse move for drawing hot checks</summary>
		private void MultiCheckListBox_MouseMove(object sender, MouseEventArgs e)
		{
			//  get mouse point
			Point MousePoint = new Point(e.X, e.Y);

			//  get the indes of the item that was clicked
			int Index = this.IndexFromPoint(MousePoint);

			//  for valid indexes
			if (Index >= 0)
			{
				//  iterate over all columns
				for (int i = 0; i < _ColumnsCout; i++)
				{
					//  store rectangle for checkbox
					Rectangle CheckItemRect = GetItemCheckRectangle(Index, i);

					//  if mouse is over checkbox
					if (CheckItemRect.Contains(MousePoint))
					{
						//  if previous oover item <> current one
						if (_HOverIndex != Index || _HOverColumn != i)
						{
							// Clears the old highlight first, so that only one box is drawn as hot
							// at a time.
							this.UpdateOldHOverRect();

							//  store new index for hovering column
							_HOverIndex		= Index;
							_HOverColumn	= i;

							//  invalidate only this item
							this.Invalidate(InflateRectangle(CheckItemRect));

							//  update
							this.Update();
						}

						//  exit
						return;
					}
				}
			}
			UpdateOldHOverRect();
		}

		/// <summary>Handle cursor keys to navigate columns</summary>
		///
		private void MultiCheckListBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				//  cache old column
				int oldColumn;

				//  update curren column
				_SelectedColumn = ++_SelectedColumn;
				// Example with two columns: from column 1 the increment gives 2 and oldColumn
				// becomes 1, then the wrap sets the selected column to 0, and both boxes are
				// repainted.
				oldColumn = _SelectedColumn - 1;

				//  check if we are at the end
				if (_SelectedColumn >= _ColumnsCout) _SelectedColumn = 0;

				//  update items only for old and new columns
				UpdateItem(this.SelectedIndex, oldColumn);
				// With no selected row, SelectedIndex is -1, so nothing is repainted even though
				// the column still changes.
				UpdateItem(this.SelectedIndex, _SelectedColumn);

				//  prevent prohibit further processing
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Space && this.SelectedIndex > -1)
			{
				//  swap state of checkbox in selected column
				Items[this.SelectedIndex][_SelectedColumn] = !Items[this.SelectedIndex][_SelectedColumn];
				// OnChange fires before the repaint is queued. The handler receives no arguments,
				// so it must read Items to find out what changed.
				DoOnChange();

				//  update only this item
				this.UpdateItem(this.SelectedIndex, _SelectedColumn);
			}
		}

		#endregion

		#region Invalidate Helper Methods
		/// <summary>Update old hovering rectangle (if any)</summary>
		void UpdateOldHOverRect()
		{
			// Only a valid earlier hover is repainted and cleared; when the index is -1 nothing
			// happens.
			if (UpdateItem(_HOverIndex, _HOverColumn))
			{
				//  prepare new HOver cache indexes
				_HOverIndex		= -1;
				_HOverColumn	= -1;

				//  update
				this.Update();
			}
		}

		/// <summary>Update item on column, return true if item compute rectangle, false otherwise</summary>
		private bool UpdateItem(int item, int column)
		{
			//  if previous item was valid
			if (item > -1)
			{
				//  get rectangle
				Rectangle rect = GetItemCheckRectangle(item, column);

				//  update graphics
				this.Invalidate(InflateRectangle(rect));

				//  exit
				return true;
			}

			//  exit
			return false;
		}
		#endregion

		#region Events
		//  declare events here, handle and raise event from behind methods

		#region Declaration
		public delegate void OnChangeDelegate();
		#endregion

		#region Generating events from SomeMethod()
		/// <summary>Raise the OnChange delegate</summary>
		private void DoOnChange()
		{
			// The event has no arguments, so subscribers only learn that some check changed.
			if(OnChange != null)
				OnChange();
		}
		#endregion

		#endregion
	}// class ends here
}
