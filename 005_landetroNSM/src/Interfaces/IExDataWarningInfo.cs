/*
 * Gives per-column warning text through an indexer shaped like IDataErrorInfo's, kept apart from
 * errors.
 */
namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Provides warnings about data, per column,
    /// i.e. warnings that show /hide when change a bounce
    /// </summary>
    //------------------------------------------------------
    //------------------------------------------------------
    public interface IExDataWarningInfo
    {
        /// <summary>
        /// Keyed by column name and returns that column's warning text.
        /// </summary>
        string this[string columnName] { get; }
    }
}
