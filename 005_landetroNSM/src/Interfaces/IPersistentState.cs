namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Objects whose state can be saved and restored
    /// </summary>
    public interface IPersistentState
    {
        ///<summary>Saves the state of the object and returns the state as an object</summary>
        object SaveState();

        ///<summary>Restores the previous state of the object</summary>
        void RestoreState(object oldState);
    }
}
