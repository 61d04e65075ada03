/*
 * Holds one named definition with a type and a value, each trimmed of surrounding white space at
 * construction and read-only afterward.
 */
using System;

namespace renrorel.MIBLoading
{
    public class MIBDefItem
    {
        private string m_name;
        private string m_value;
        private string m_type;
        /// <summary>
        /// A blank name only logs a warning, and the item is still built. A null argument throws
        /// inside the try and is logged, leaving that field and any set after it null.
        /// </summary>
        public MIBDefItem(string name, string type, string value)
        {
            try
            {
                if (name.Trim().Length == 0)
                {
                    LANDETROLog.LogWarning("Invalid name when creating definition.");
                }

                m_name = name.Trim();
                m_type = type.Trim();
                m_value = value.Trim();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        public string Name
        {
            get { return m_name; }
        }
        
        public string Value
        {
            get { return m_value; }
        }
        
        public string Type
        {
            get { return m_type; }
        }
    }
}
