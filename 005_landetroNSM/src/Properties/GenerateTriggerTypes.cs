using landetro.NSM.Attributes;
using landetro.NSM.Properties;






namespace landetro.NSM.Properties
{
    /// <summary>
    /// The types of triggers
    /// </summary>
    public enum GenerateTriggerTypes
    {
        /// <summary>
        /// A trigger fails or succeeds
        /// </summary>
        [FD("fails or succeeds")]
        FailsOrSucceeds,
        /// <summary>
        /// A trigger succeeds
        /// </summary>
        [FD("succeeds")]
        Succeeds,
        /// <summary>
        /// A trigger fails
        /// </summary>
        [FD("fails")]
        Fails
    }

}
