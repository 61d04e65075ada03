/*
 * Shows a drop-down list, drawn by the control itself, where each entry has its caption on the
 * left and one icon for each enabled action packed against the right edge. The public Items
 * property is an ItemsCollection that keeps nothing of its own: every read and write goes through
 * the ComboBox methods below, which work on the base list, cast entries to Item and give unnamed
 * items a default caption. For each row, OnDrawItem calls DrawImages first, which returns how far
 * left the icons reach. It passes that to GetDrawText so the caption is cut short with an ellipsis
 * before it meets them.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{ 
    /// <summary>
    /// ComboBox-like control with 6 possible actions to check.
    /// Inherit from ActionsCombo and handle the change events to add functionality. 
    /// </summary>
    public class ActionsCombo: ComboBox
    {
        /// <summary>
        /// Container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Action's images.
        /// </summary>
        private ImageList imageList;

        /// <summary>
        /// CheckBoxItem collection.
        /// </summary>
        private ItemsCollection items;
                
        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CommonUtils.ActionsCombo));
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = 
                ((System.Windows.Forms.ImageListStreamer)
                (resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Archive16.ico");
            this.imageList.Images.SetKeyName(1, "AlertingOptions16.ico");
            this.imageList.Images.SetKeyName(2, "Network16.ico");
            this.imageList.Images.SetKeyName(3, "Sms16.ico");
            this.imageList.Images.SetKeyName(4, "Run16.ico");
            this.imageList.Images.SetKeyName(5, "SNMPTraps.ico");
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Loads the icons, then fixes every row at 16 pixels and switches to a non-editable list
        /// with fixed-height owner drawing, so OnDrawItem paints every row. The items wrapper must
        /// exist before anything reads Items, because that property hands out the wrapper and not
        /// the base list.
        /// </summary>
        public ActionsCombo() : base() 
        {
            InitializeComponent();
            this.ItemHeight = 16;
            this.items = new ItemsCollection(this);
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }
        
        /// <summary>
        /// Hides the base ComboBox.Items behind the typed wrapper. Content visibility makes the
        /// designer write out the items themselves, which come back through Add or AddRange. The
        /// setter only swaps the wrapper and leaves the base list as it is.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] 		
        public ItemsCollection Items 
        {
            get { return this.items; }
            set { this.items = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //Fill background and do default drawing
            e.DrawBackground();
            // Index is -1 when there is no item to paint, for example the closed box with nothing
            // selected; only the background is drawn then.
            if (e.Index != -1)  // error provider for drawmode sorted
            {
                //Draw images
                int xStart = this.DrawImages(e);

                //Draw Text
                string text = this.GetDrawText(e.Graphics,this.Items[e.Index].Text,
                    new Rectangle(e.Bounds.X,e.Bounds.Y,xStart,e.Bounds.Height));

                // The text starts at the row's left edge. It stays clear of the icons only because
                // GetDrawText has already shortened it to the width returned by DrawImages.
                using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(text,this.Font,
                        textBrush, e.Bounds);
                }

                // Only the row with keyboard focus gets the dotted focus frame, drawn over the
                // text.
                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
                {
                    e.DrawFocusRectangle();
                }
            }
        }

        /// <summary>
        /// Draw images of actions.
        /// </summary>
        /// <param name="e">DrawItemEventArgs</param>
        /// <returns>Left end of first image.</returns>
        private int DrawImages(DrawItemEventArgs e)
        {
            // Gap in pixels between the right edge and the first icon, and between neighbouring
            // icons.
            int imageMargin = 3;
            int xStart;
            bool[] actions;
            int[] imageIndex;

            // The first icon sits one margin in from the right edge. For example, Right 200,
            // margin 3 and image width 16 give x = 181.
            xStart = e.Bounds.Right - imageMargin - this.imageList.ImageSize.Width;

            // Flags are listed in drawing order from right to left, so SNMP ends up rightmost and
            // Archive leftmost. On screen the icons read in image-list order 0 to 5 from left to
            // right, with disabled actions left out and no gaps.
            actions = new bool[]{this.Items[e.Index].SendSNMP,
                                    this.Items[e.Index].RunFile, 
                                    this.Items[e.Index].SendSMS, 	
                                    this.Items[e.Index].SendNetMessage, 
                                    this.Items[e.Index].SendEmail,
                                    this.Items[e.Index].Archive};

            // Runs parallel to actions: entry i is the image-list index for actions[i], matching
            // the keys set in InitializeComponent (0 Archive to 5 SNMP).
            imageIndex = new int[]{5,4,3,2,1,0};

            for (int i=0;i<actions.Length;i++)
            {
                if (actions[i])
                {
                    e.Graphics.DrawImage(imageList.Images[imageIndex[i]],
                        xStart, e.Bounds.Top);
                    // Steps left by one image plus one margin for each icon drawn. With only SNMP
                    // and SMS set, x goes 181, then 162, then 143.
                    xStart = xStart - this.imageList.ImageSize.Width - imageMargin;    
                }
            } 

            // Adds back one image width, which gives the left edge of the leftmost icon minus one
            // margin: 143 + 16 = 159, three pixels left of the SMS icon at 162. With no action
            // set, the result is Right minus margin, 197 in the example.
            return (xStart + this.imageList.ImageSize.Width);

        }
        /// <summary>
        /// Get text that will fit in the rectangle.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="text">Text to draw</param>
        /// <param name="rec">Available space</param>
        /// <returns>Remaining string</returns>
        private string GetDrawText(Graphics g, string text, Rectangle rec)
        {    
            int i = text.Length;
            string drawString = text;
			
            // Each pass drops one more character from the original text, appends "..." and
            // measures again, until the result is strictly narrower than rec.Width. For a
            // 10-character caption the tries are the full text, then 9 characters plus "...", then
            // 8 plus "...", and so on.
            while(g.MeasureString(drawString,this.Font).Width >= rec.Width)
            {
                if (i > 0) 
                {
                    i--;
                    drawString = text.Substring(0,i) + "...";
                }
                else
                {
                    // Reached when even "..." alone does not fit. A width of zero or less always
                    // ends here, since no measured width is below zero.
                    return "";
                }
            }
            return drawString;
        }

        #region ComboBoxMembers
		
        /// <summary>
        /// These methods are the only path from ItemsCollection to the base ComboBox list; an
        /// out-of-range index throws from the base list.
        /// </summary>
        public void ComboBoxSetElement(int index, object value) 
        {
            base.Items[index]=value;
        }
        
        public Item ComboBoxGetElement(int index) 
        {
            // The cast throws InvalidCastException if something other than an Item was put into
            // the base list.
            return (Item) base.Items[index];
        }
        
        public IEnumerator ComboBoxGetEnumerator() 
        {
            return base.Items.GetEnumerator();
        }
        
        public int ComboBoxGetItemCount() 
        {
            return base.Items.Count;
        }
        
        public bool ComboBoxContains(Item item) 
        {
            return base.Items.Contains(item);
        }
        
        public int ComboBoxInsertItem(int index, Item item) 
        {
            // An empty caption is replaced by the item's type name plus its target index, so a
            // blank Item inserted at 3 becomes "Item3". The caller's Item object is changed in
            // place, and its Text must not be null because its Length is read.
            item.Text = item.Text.Length==0 ? 
                item.GetType().Name + index.ToString() : item.Text;
            base.Items.Insert(index, item);
            // Returns the requested index unchanged; the item is not looked up again after the
            // insert.
            return index;
        }
        
        public int ComboBoxAddItem(Item item) 
        {
            // Same default naming, using the count before the add as the index, which is the
            // position the item lands at.
            item.Text = item.Text.Length==0 ?
                item.GetType().Name + base.Items.Count : item.Text;
            base.Items.Add(item);
            return base.Items.Count-1;
        }
        
        public void ComboBoxRemoveItemAt(int index) 
        {
            base.Items.RemoveAt(index);
        }
        
        public void ComboBoxRemoveItem(Item item) 
        {
            base.Items.Remove(item);
        }
        
        public void ComboBoxClear() 
        {
            base.Items.Clear();
        }

        #endregion
        
        /// <summary>
        /// Plain data for one row: a caption, an ID and one flag per action. A new Item has every
        /// flag false, so its row shows no icons and the caption may run up to one margin from the
        /// right edge.
        /// </summary>
        public class Item 
        {
            /// <summary>
            /// Text of the item.
            /// </summary>
            private string itemText;
            /// <summary>
            /// Item's ID.
            /// </summary>
            private Guid id;
            
            /// <summary>
            /// Actions to activate when event is triggered.
            /// </summary>
            private bool actionArchive;
            private bool actionSendEmail;
            private bool actionSendNetMessage;
            private bool actionSendSMS;
            private bool actionRunFile;
            private bool actionSendSnmp;

            /// <summary>
            /// Starts with an empty caption, so the insert methods will give it a default name.
            /// </summary>
            public Item() 
            {
                itemText = "";
            }
            
            /// <summary>
            /// The caption is stored as given; a null caption makes the insert methods throw when
            /// they read its length.
            /// </summary>
            public Item(string caption) 
            {
                itemText = caption;
            }
            
            public string Text 
            {
                get {return itemText;}
                set {itemText=value;}
            }

            public Guid ID
            {
                get {return id;}
                set {id=value;}
            }

            public bool Archive
            {
                get {return actionArchive;}
                set {actionArchive = value;}
            }

            public bool SendEmail
            {
                get {return actionSendEmail;}
                set {actionSendEmail = value;}
            }

            public bool SendNetMessage
            {
                get {return actionSendNetMessage;}
                set {actionSendNetMessage = value;}
            }

            public bool SendSMS
            {
                get {return actionSendSMS;}
                set {actionSendSMS = value;}
            }

            public bool RunFile
            {
                get {return actionRunFile;}
                set {actionRunFile = value;}
            }
            
            public bool SendSNMP
            {
                get {return actionSendSnmp;}
                set {actionSendSnmp = value;}
            }
        }
        
        /// <summary>
        /// ItemsCollection, implemented for design time support.
        /// </summary>
        public class ItemsCollection : IList 
        {
            /// <summary>
            /// The combo this collection forwards to. Count, indexes and enumeration therefore
            /// always reflect the base ComboBox list.
            /// </summary>
            private ActionsCombo owner;

            public ItemsCollection(ActionsCombo owner) 
            {
                this.owner = owner;
            }

            #region IList implementation
            /// <summary>
            /// Copies in enumeration order starting at index, so the target array needs room for
            /// Count elements from that position.
            /// </summary>
            void ICollection.CopyTo(Array array, int index)
            {
                IEnumerator enumerator = GetEnumerator();
                while( enumerator.MoveNext() )
                    array.SetValue(enumerator.Current, index++);
            }			

            bool ICollection.IsSynchronized 
            {
                get { return false; }
            }
            
            object ICollection.SyncRoot 
            {
                get { return this; }
            }
			                        
            object IList.this[int index] 
            {
                get {return this[index];}
                // Assigning a value that is not an Item throws InvalidCastException from the cast.
                set {this[index] = (Item) value;}
            }
            
            bool IList.Contains(object item) 
            {
                throw new NotSupportedException();
            }
                        
            int IList.Add(object item) 
            {            
                // Same cast as the indexer, so adding a non-Item throws before anything reaches
                // the base list.
                Item checkItem = (Item)item;
                return Add(checkItem);		
            }
        				                        
            bool IList.IsFixedSize 
            {
                get { return false; }
            }

            int IList.IndexOf(object item) 
            {
                throw new NotSupportedException();
            }
            
            void IList.Insert(int index, object item) 
            {
                Item checkItem = (Item)item;
                Insert(index,checkItem);
            }
            
            void IList.Remove(object item) 
            {            			       
                throw new NotSupportedException();
            }
            			
            void IList.RemoveAt(int index) 
            {
                RemoveAt(index);
            }
            #endregion
			
            /// <summary>
            /// Collection item.
            /// </summary>
            [Browsable(false)]
            public Item this[int index] 
            {
                get {return owner.ComboBoxGetElement(index);}
                set {owner.ComboBoxSetElement(index, value);}
            }

            /// <summary>
            /// Number of items.
            /// </summary>
            public Int32 Count 
            {
                get {return owner.ComboBoxGetItemCount();}
            }

            /// <summary>
            /// Always false.
            /// </summary>
            public bool IsReadOnly 
            {
                get { return false;}
            }

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public IEnumerator GetEnumerator() 
            {
                return owner.ComboBoxGetEnumerator();
            }			

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public bool Contains(object item) 
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public int IndexOf(object item) 
            {   
                throw new NotSupportedException();
            }
            

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public void Remove(Item item) 
            {   
                throw new NotSupportedException();
            }


            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public void Insert(int index, Item item) 
            {
                owner.ComboBoxInsertItem(index, item);
            }


            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public int Add(Item item) 
            {
                // Inserts at the current end through ComboBoxInsertItem. Default names therefore
                // use Count as their index, and the return value is the new item's position.
                return owner.ComboBoxInsertItem(Count, item);
            }

            public void AddRange(Item[] items) 
            {
                IEnumerator enumerator = items.GetEnumerator();
                // Count grows after each insert, so the items keep their array order at the end of
                // the list.
                while (enumerator.MoveNext())
                    owner.ComboBoxInsertItem(Count, (Item)enumerator.Current);
            }

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public void Clear() 
            {
                owner.ComboBoxClear();
            }

            /// <summary>
            /// Derived from ComboBox.Items
            /// </summary>
            public void RemoveAt(int index) 
            {
                owner.ComboBoxRemoveItemAt(index);
            }
        }
        
    }
}
