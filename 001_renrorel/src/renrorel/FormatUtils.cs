using System.Globalization;

namespace renrorel
{
    /// <summary>
    /// Date and time formats for pickers and reports, from the current culture.
    /// </summary>
    public static class FormatUtils
    {
        public static string DateFormatShort
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
        }

        public static string TimeFormatShort
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern; }
        }

        public static string DateFormatExtraLong
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern; }
        }
    }
}
