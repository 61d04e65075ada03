/*
 * Serializable pair of a computer id and an AllProperties set, exposed through ICheckRunArguments.
 */
using System;

using landetro.NSM.Engine;
using landetro.NSM.Properties;

namespace landetro.NSM.Checks
{
    [Serializable]
    public class CheckRunArguments : ICheckRunArguments
    {
        public Guid ComputerId { get; set; }
        public AllProperties AllProperties { get; set; }
    }
}
