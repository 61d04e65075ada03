namespace renrorel.RulesConfig
{
    /// <summary>
    /// The values of Rule.ThresholdMode.
    /// </summary>
    public static class RuleThresholdMode
    {
        public const int ThresholdPerOccurence = 0;
        public const int ThresholdPerSpan = 1;
    }
}
