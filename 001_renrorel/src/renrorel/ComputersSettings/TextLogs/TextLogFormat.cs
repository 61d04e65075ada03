/*
 * Serializable description of how a text log is laid out: the kind of header it carries, the style
 * its format specification follows, and the specification text. No property checks its value.
 */
using System;

namespace renrorel.ComputersSettings.TextLogs
{
    [Serializable]
    public class TextLogFormat
    {
        //デフォルトのコンストラクター
        public TextLogFormat()
        {
        }

        /// <summary>
        /// Defaults to HeaderType.None and FormatSpecStyle.None, since both enums have None as
        /// zero; the specification string starts null.
        /// </summary>
        private HeaderType m_headerType;
        private FormatSpecStyle m_formatSpecType;
        private string m_formatSpecification;

        public HeaderType HeaderType
        {
            get { return m_headerType; }
            set { m_headerType = value; }
        }
        public FormatSpecStyle FormatSpecType
        {
            get { return m_formatSpecType; }
            set { m_formatSpecType = value; }
        }
        public string FormatSpecification
        {
            get { return m_formatSpecification; }
            set { m_formatSpecification = value; }
        }
    }
}
