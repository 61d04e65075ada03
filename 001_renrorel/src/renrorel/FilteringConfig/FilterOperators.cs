/*
 * Defines the comparison operators a filter field can use and the operators that link filter
 * lines; both use None as -1, and field operators have alias names sharing existing values.
 */
using System;

namespace renrorel.FilteringConfig
{
    [Serializable]
    public enum FieldOperator
    {
        None = -1,
        Equal = 0,
        /// <summary>
        /// Members without an initializer count up from Equal, so Like is 1 and LessOrEqual is 8.
        /// </summary>
        Like,
        Contains,
        LessThan,
        GreaterThan,
        Occured,
        ValueInSet,
        GreaterOrEqual,
        LessOrEqual,
        // the spellings the report editors and the report program use
        Less = LessThan,
        Greater = GreaterThan,
        ValueInList = ValueInSet
    }

    [Serializable]
    public enum LineLinkOperator
    {
        None = -1,
        /// <summary>
        /// And follows None, so it takes 0.
        /// </summary>
        And,
        Or,
        AndNot,
        OrNot
    }
}
