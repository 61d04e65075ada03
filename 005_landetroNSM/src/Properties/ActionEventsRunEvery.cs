using System.Xml.Serialization;

using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Properties
{
    /// <summary>
    /// How often an action is executed when its trigger occurs
    /// </summary>
    /// 
    public enum ActionEventsRunEvery
    {
        /// <summary>
        /// Every time the trigger occurs, the action will be executed
        /// </summary>
        [FD("Continuous")]
        Continuous,
        /// <summary>
        /// Only the first time the trigger occurs, the action will be executed
        /// </summary>
        [FD("Only once")]
        RunOnlyOnce,
        /// <summary>
        /// The action will be executed at specified time intervals if the 
        /// trigger is true
        /// </summary>
        [FD("Once every")]
        RunMultipleTimes,
        /// <summary>
        /// The action will be executed at specified intervals if
        /// the trigger is true
        /// </summary>
        [FD("Once every")]
        RunMultipleNumbers
    }

     
}
