/*
 * Orders RuleInfo objects by ascending Priority by subtracting y's priority from x's.
 */
using System.Collections.Generic;
using renrorel.FilteringConfig;

namespace renrorel.RulesSettings
{
    public class RuleInfoComparer : IComparer<RuleInfo>
    {
        public int Compare(RuleInfo x, RuleInfo y)
        {
            return x.Priority - y.Priority;        
        }
    }
}
