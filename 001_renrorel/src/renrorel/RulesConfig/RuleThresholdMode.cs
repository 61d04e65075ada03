namespace renrorel.RulesConfig
{
    /// <summary>
    /// The values of Rule.ThresholdMode when the threshold is enabled (as RulesSettings.RuleInfo has them: 1 buffer, 2 hold;
    /// the report prints them as "Mode 1" and "Mode 2"); C_Rule's default is 1.
    /// </summary>
    public static class RuleThresholdMode
    {
        public const int ThresholdPerOccurence = 1;
        public const int ThresholdPerSpan = 2;
    }
}
