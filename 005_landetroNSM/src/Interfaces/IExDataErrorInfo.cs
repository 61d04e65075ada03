/*
 * Adds a NoError flag to IDataErrorInfo, so a caller can ask whether an object has any error at
 * all without querying each column.
 */
using System.ComponentModel;

namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Extended version of the IDataErrorInfo, which implements notification errors and warnings about data,
    /// i.e. errors / warnings that show /hide when change a bounce
    /// </summary>
    //------------------------------------------------------
    //------------------------------------------------------
    public interface IExDataErrorInfo : IDataErrorInfo
    {
        bool NoError { get; }
    }
}
