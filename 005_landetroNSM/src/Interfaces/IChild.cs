namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Interface implemented by child objects
    /// </summary>
    public interface IChild
    {
                  
        /// <summary>
        /// Gets or sets the parent object
        /// </summary>
        object Parent { get; set; }
    }
}
