/*
 * Plain data holder for one panel's layout within a view: its id, owning view id, name, status,
 * pixel-free size values and grid position with row and column spans. PannelManager fills it from
 * a PannelInfo table row and copies it back, one property per column. Id is read from the row but
 * never written back, since rows are found by it.
 */
using System;

namespace renrorel.PannelSettings
{
    public class PannelInfo
    {
        /// <summary>
        /// Matches the row's id column; UpdatePannelInfo looks up the row to overwrite by this
        /// value.
        /// </summary>
        private int id;
        /// <summary>
        /// Id of the owning view; GetPannelInfosForView selects panels by it.
        /// </summary>
        private int viewId;
        private int rowSpan;
        private int row;
        private int columnSpan;
        private int column;
        private String status;
        private int height;
        private int width;
        /// <summary>
        /// GetPannelInfo finds panels by exact match on this name, after doubling any single quotes
        /// for the row filter.
        /// </summary>
        private String name;

        public String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
        public int Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        public String Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public int Column
        {
            get
            {
                return this.column;
            }
            set
            {
                this.column = value;
            }
        }

        public int ColumnSpan
        {
            get
            {
                return this.columnSpan;
            }
            set
            {
                this.columnSpan = value;
            }
        }

        public int Row
        {
            get
            {
                return this.row;
            }
            set
            {
                this.row = value;
            }
        }

        public int RowSpan
        {
            get
            {
                return this.rowSpan;
            }
            set
            {
                this.rowSpan = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public int ViewId
        {
            get
            {
                return viewId;
            }
            set
            {
                viewId = value;
            }
        }
    }
}
