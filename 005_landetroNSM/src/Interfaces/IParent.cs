using landetro.NSM.Interfaces;

namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Parent interface; methods to be implemented by classes with Child objects
    /// </summary>
    public interface IParent
    {
        /// <summary>
        /// Reparent the child objects with the current parent
        /// </summary>
        void Reparent();

    }

}
