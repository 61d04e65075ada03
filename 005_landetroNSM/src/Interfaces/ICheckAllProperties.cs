/*
 * Lets a set of check properties build a Check bound to the given computer id.
 */
using System;
using landetro.NSM.Checks;
namespace landetro.NSM.Interfaces
{
    public interface ICheckAllProperties
    {
        Check CreateCheck(Guid computerID);
    }
}
