/*
 * Declares a two-value state for showing reporter messages: Warning or Never.
 */
namespace CommonUtils.Reporter
{
    public enum ShowMessageState
    {
        /// <summary>
        /// Value 0, so an unset field of this type defaults to Warning.
        /// </summary>
        Warning,
        Never
    }
}
