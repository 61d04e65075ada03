/*
 * Keeps filter lines in a list where each line's own Index, not its list position, gives its
 * order. Add and InsertAt assign Index values; GetAt looks lines up by Index.
 */
using System;
using System.Collections.Generic;

namespace renrorel.FiltersSettings
{
    [Serializable()]
    public class FilterLineCollection
    {
        private List<FilterLine> m_lines;
        public FilterLineCollection()
        {
            m_lines = new List<FilterLine>();
        }
        public void Init(List<FilterLine> lines)
        {
            m_lines = lines;
        }
        public void Add(FilterLine line)
        {
            // Index becomes the current count, so indexes stay 0..Count-1 while only Add is used.
            line.Index = m_lines.Count;
            m_lines.Add(line);
        }
        public void InsertAt(int index, FilterLine newLine)
        {
            // Every line at or after the target index moves up by one, and the new line is
            // appended, so list order and Index order can differ.
            foreach (FilterLine currentLine in m_lines)
            {
                if (currentLine.Index >= index)
                {
                    currentLine.Index = currentLine.Index + 1;
                }
            }
            newLine.Index = index;
            m_lines.Add(newLine);
        }
        public int Count
        {
            get { return m_lines.Count; }
        }
        public FilterLine GetAt(int index)
        {
            // Linear search by Index; null when no line has it.
            foreach (FilterLine line in m_lines)
            {
                if (line.Index == index)
                {
                    return line;
                }
            }
            return null;
        }
        public List<FilterLine> Lines
        {
            get { return m_lines; }
        }
    }
}
