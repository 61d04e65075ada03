/*
 * Gives an object a read-only Guid by which it is told apart from others.
 */
using System;

namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Represents types which have unique identifier
    /// </summary>
    //------------------------------------------------------
    //------------------------------------------------------
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
