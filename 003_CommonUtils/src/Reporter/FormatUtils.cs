/*
 * Formats counters for the current culture and turns localized operator text back into filter enum
 * values. Both parsers compare the input with the resource strings case-insensitively in a fixed
 * order and return -1 cast to the enum when nothing matches.
 */
using System;
using System.Linq;
using renrorel.DataStructure;
using renrorel.Reporting;
using renrorel.FilteringConfig;
using renrorel.DbStructure;
using System.Windows.Forms;
using System.Data.SqlClient;
using renrorel;
using System.Globalization;
using System.Resources;

namespace CommonUtils.Reporter
{
    public class FormatUtils
    {
        // maintain the number format synchronized with current system culture
        static NumberFormatInfo numberFormatInfo;
        /// <summary>
        /// The format is captured on the first call and reused for the life of the process, so a
        /// later culture change has no effect. The culture is built with useUserOverride false,
        /// which ignores the user's own regional customisations, and decimals are set to zero:
        /// 1234567 formats as "1,234,567" under en-US and "1.234.567" under de-DE.
        /// </summary>
        public static string FormatNumber(int number)
        {
            if (numberFormatInfo == null)
            {
                // clone info to prevent fail on system culture change
                numberFormatInfo = new CultureInfo(CultureInfo.CurrentCulture.LCID, false).NumberFormat;
                // since previous revisions had no decimal digits, since counter value is integer, 
                // decimal digits does not make sence
                numberFormatInfo.NumberDecimalDigits = 0;
            }
            return number.ToString("N", numberFormatInfo);
        }
        /// <summary>
        /// Returns (FieldOperator)(-1) for unrecognised text, so callers must test for -1 before
        /// using the result.
        /// </summary>
        public static FieldOperator FormatFieldOperator(string fieldOperator)
        {
            if (
                String.Compare(fieldOperator,Properties.Resources.Contains,true) == 0)
            {
                return FieldOperator.Contains;
            }
            if (
                 String.Compare(fieldOperator,Properties.Resources.Equal,true) == 0)
            { 
                return FieldOperator.Equal;
            }
            if (
                String.Compare(fieldOperator, Properties.Resources.GreaterThan, true) == 0)
            {
                return FieldOperator.GreaterThan;
            }
            if (
                String.Compare(fieldOperator, Properties.Resources.LessThan, true) == 0)
            {
                return FieldOperator.LessThan;
            }
            if (
                String.Compare(fieldOperator, Properties.Resources.Like, true) == 0)
            {
                return FieldOperator.Like;
            }
            if (
                String.Compare(fieldOperator, Properties.Resources.Occured, true) == 0)
            {
                return FieldOperator.Occured;
            }
            if (
                String.Compare(fieldOperator, Properties.Resources.ValueInList, true) == 0)
            {
                return FieldOperator.ValueInList;
            }
            return (FieldOperator)(-1);
        }
        /// <summary>
        /// Same scheme for link operators; matching is whole-string apart from case, so surrounding
        /// spaces or extra words make the text fall through to -1.
        /// </summary>
        public static LineLinkOperator FormatLineLinkOperator(string lineLinkOperator)
        {
            if (
                String.Compare(lineLinkOperator, Properties.Resources.And, true) == 0)
            {
                return LineLinkOperator.And;
            }
            if (
                String.Compare(lineLinkOperator, Properties.Resources.AndNot, true) == 0)
            {
                return LineLinkOperator.AndNot;
            }

            if (
                String.Compare(lineLinkOperator, Properties.Resources.Or, true) == 0)
            {
                return LineLinkOperator.Or;
            }

            if (
                String.Compare(lineLinkOperator, Properties.Resources.OrNot, true) == 0)
            {
                return LineLinkOperator.OrNot;
            }
            return (LineLinkOperator)(-1);
        }        
    }   
}
