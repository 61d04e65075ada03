using System;

namespace renrorel.FiltersSettings
{
    [Serializable]
    public enum FieldOperator
    {
        None = -1,
        Equal = 0,
        Like,
        Contains,
        LessThan,
        GreaterThan,
        Occured,
        ValueInSet
    }

    [Serializable]
    public enum LineLinkOperator
    {
        None = -1,
        And,
        Or,
        AndNot,
        OrNot
    }
}
