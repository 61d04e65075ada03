namespace Report
{
    /// <summary>
    /// Values of a rule's ThresholdMode (an int in the settings; 1 is its default).
    /// </summary>
    public static class RuleThresholdMode
    {
        public const int ThresholdPerOccurence = 1;
        public const int ThresholdPerSpan = 2;
    }
}
