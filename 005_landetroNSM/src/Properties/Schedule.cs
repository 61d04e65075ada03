/*
 * Defines the time units for schedule repeats and for scan intervals. Only ScheduleEvery goes up
 * to Days and carries Order(false).
 */
using System.Xml.Serialization;

using landetro.NSM.Attributes;
using landetro.NSM.Properties;
namespace landetro.NSM.Properties
{
    #region Schedule Enumerations


    /// <summary>
    /// The types of Schedule.
    /// </summary>
    [Order(false)]
    public enum ScheduleEvery
    {
        /// <summary>
        /// Units run from smallest to largest, Seconds = 0 through Days = 3.
        /// </summary>
        [FD("seconds")]
        Seconds,
        [FD("minutes")]
        Minutes,
        [FD("hours")]
        Hours,
        [FD("days")]
        Days
    }


    /// <summary>
    /// The types of Scan Interval.
    /// </summary>
    public enum ScanIntervalTypes
    {
        [FD("seconds")]
        Seconds,
        [FD("minutes")]
        Minutes,
        [FD("hours")]
        Hours
    }
    #endregion


    }
