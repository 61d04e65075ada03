/*
 * Exposes a SyncRoot object that callers lock on to coordinate threaded access to the implementing
 * object.
 */
namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Used to implement Syncronizable classes.
    /// </summary>
    //------------------------------------------------------
    //------------------------------------------------------
    public interface ISyncronizable
    {
        object SyncRoot { get; }
    }
}
