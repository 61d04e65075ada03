/*
 * Enumerations for database item kinds and change kinds, plus ActionType, whose implicit values
 * start at Merge as 0 and which a ConfirmationCallback returns for a given name.
 */
using System.Data;

namespace renrorel.ESMSettings
{
    public enum DbItemType
    {
        None = 0,
        Rule = 1,
        RuleGroup = 2,
        ComputerGroup = 3,
        Filter = 4,
        RuleFolder = 5
    };

    public enum DbItemChangeType
    {
        None = 0,
        Deleted = 1,
        Updated = 2,
        Added = 3
    };
    public enum ActionType
    {
        Merge,
        KeepExisting,
        AddNew,
        Rename,
        MergeSubobjects,
    }
    public delegate ActionType ConfirmationCallback(string name);
}
