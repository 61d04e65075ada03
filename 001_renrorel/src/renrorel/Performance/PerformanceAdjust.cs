using System;
using System.Threading;
using NSESMSettings.NSAdvancedSettings.NSPerformance;

namespace renrorel.Performance
{
    /// <summary>
    /// Slows busy loops down by the sleep time of the performance settings.
    /// </summary>
    public static class PerformanceAdjust
    {
        /// <summary>
        /// Sleeps CurrentSleepTime milliseconds, kept between MinSleepTime and MaxSleepTime.
        /// </summary>
        public static void Delay()
        {
            int sleepTime = Math.Max(O_Performance.MinSleepTime, Math.Min(O_Performance.CurrentSleepTime, O_Performance.MaxSleepTime));
            if (sleepTime > 0)
            {
                Thread.Sleep(sleepTime);
            }
        }
    }
}
