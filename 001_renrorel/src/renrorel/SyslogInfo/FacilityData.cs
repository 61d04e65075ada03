/*
 * Serializable pair linking a numeric facility value to the text shown for it; both are plain
 * settable properties.
 */
using System;

namespace renrorel.SyslogInfo
{
    [Serializable]
    public class FacilityData
    {
        private string m_displayValue;
        private int m_value;
        #region Properties
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        public string DisplayValue
        {
            get { return m_displayValue; }
            set { m_displayValue = value; }
        }
        #endregion
    }
}
