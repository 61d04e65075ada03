/*
 * Represents a filter as a tree node holding condition lines, a parent link and sub-filters. Lines
 * are combined along the parent chain with ancestors first. GetAllLines returns them as shared
 * references, while GetAllLinesWithBrackets returns bracketed clones so the stored lines stay
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace renrorel.FilteringConfig
{
    [Serializable]
    public class Filter
    {
        Guid m_id = Guid.NewGuid();
        /// <summary>
        /// Stays -1 until it is set; CreateSubFilter assigns one above the highest sibling
        /// priority.
        /// </summary>
        int m_priority = -1;
        Filter m_parent = null;
        string m_name = "";
        string m_description = "";
        string m_sortColumn = "";
        List<FilterLine> m_lines = new List<FilterLine>();
        List<Filter> m_subFilters = new List<Filter>();
        object m_userData = null;
        public Filter()
        {
        }
        /// <summary>
        /// Sets Parent on every descendant to the filter that contains it, so Parent links agree
        /// with SubFilters; GetAllLines and FullName follow Parent, not SubFilters.
        /// </summary>
        public void AdjustParents()
        {
            foreach (Filter filter in m_subFilters)
            {
                filter.Parent = this;
                filter.AdjustParents();
            }
        }

        /// <summary>
        /// Returns Int32.MinValue when there are no sub-filters.
        /// </summary>
        public int GetMaxPriority()
        {
            int res = Int32.MinValue;
            foreach (Filter filter in m_subFilters)
            {
                res = Math.Max(res, filter.Priority);
            }
            return res;

        }

        /// <summary>
        /// The child is not added to SubFilters, so GetMaxPriority and AdjustParents see it only
        /// after the caller adds it. With no existing sub-filters its priority is Int32.MinValue +
        /// 1; with siblings at 3 and 7 it is 8.
        /// </summary>
        public Filter CreateSubFilter()
        {
            Filter res = new Filter();
            res.Priority = GetMaxPriority() + 1;
            res.Parent = this;
            return res;
        }

        /// <summary>
        /// Each ancestor's lines come wrapped in one extra pair of brackets, and this filter's own
        /// lines only when addFinalBrackets is true; a single line receives both the opening and
        /// the closing count. For parent [A, B] and child [C], the child called with false yields
        /// (A B) C.
        /// </summary>
        public List<FilterLine> GetAllLinesWithBrackets(bool addFinalBrackets)
        {
            List<FilterLine> res = new List<FilterLine>();
            if (m_parent != null)
            {
                res.AddRange(m_parent.GetAllLinesWithBrackets(true));
            }
            List<FilterLine> cloned = CloneLines(m_lines);
            if (cloned.Count > 0)
            {
                if (addFinalBrackets)
                {
                    cloned[0].OpenedBracketsCount++;
                    cloned[cloned.Count - 1].ClosedBracketsCount++;
                }
            }
            res.AddRange(cloned);
            if (res.Count > 0)
            {
                // The last line of every level gets And, which joins each level to the next and
                // also ends the whole list with And.
                res[res.Count - 1].LineLinkOperator = LineLinkOperator.And;
            }
            return res;
        }

        /// <summary>
        /// Returns the stored line objects themselves, so editing them changes the filters they
        /// belong to.
        /// </summary>
        public List<FilterLine> GetAllLines()
        {
            List<FilterLine> res = new List<FilterLine>();
            if (m_parent != null)
            {
                res.AddRange(m_parent.GetAllLines());
            }
            res.AddRange(m_lines);
            return res;
        }

        public static List<FilterLine> CloneLines(List<FilterLine> lines)
        {
            List<FilterLine> cloned = new List<FilterLine>();
            foreach (FilterLine line in lines)
            {
                cloned.Add(line.Clone());
            }
            return cloned;
        }

        /// <summary>
        /// Keeps the same Id and copies the lines deeply, but the copy has no Parent, no
        /// sub-filters and no UserData.
        /// </summary>
        public Filter Clone()
        {
            Filter res = new Filter();
            res.Description = this.Description;
            res.Id = this.Id;
            res.Lines = CloneLines(this.Lines);
            res.Name = this.Name;
            res.Priority = this.Priority;
            res.SortColumn = this.SortColumn;
            return res;
        }

        /// <summary>
        /// Lines are joined by single spaces, and only the last line is rendered with true.
        /// </summary>
        public string GetDisplayValue()
        {
            string res = "";
            for (int i = 0; i < (m_lines.Count - 1); i++)
            {
                res += m_lines[i].GetDisplayValue(false);
                res += " ";
            }
            if (m_lines.Count > 0)
            {
                res += m_lines[m_lines.Count - 1].GetDisplayValue(true);
            }
            return res;
        }


        /// <summary>
        /// For a root named "All" with a child named "Errors", the child gives "All.Errors".
        /// </summary>
        public string FullName
        {
            get
            {
                string res = Name;
                if (Parent != null)
                {
                    res = Parent.FullName + "." + res;
                }
                return res;
            }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public List<FilterLine> Lines
        {
            get { return m_lines; }
            set { m_lines = value; }
        }
        public Filter Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }
        public List<Filter> SubFilters
        {
            get { return m_subFilters; }
            set { m_subFilters = value; }
        }

        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string SortColumn
        {
            get { return m_sortColumn; }
            set { m_sortColumn = value; }
        }
        
        public object UserData
        {
            get { return m_userData; }
            set { m_userData = value; }
        }
    }
}
