using System;
using System.Security;

using landetro.NSM.Properties;
using landetro.NSM.Checks;



namespace landetro.NSM.Checks
{
    /// <summary>
    /// Interface for credentials check run arguments
    /// </summary>
    public interface ICheckRunArguments
    {
        /// <summary>
        /// Returns the scan properties, as an AllProperties object
        /// </summary>
        AllProperties AllProperties { get; }
        /// <summary>
        /// Returns the id of the computer 
        /// </summary>
        Guid ComputerId {get;}
    }
}
