/*
 * Abstract, serializable layer over BaseClass that adds no members of its own.
 */
using System;
using System.Resources;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;

namespace landetro.NSM
{
    [DataContract, Serializable]
    public abstract class CheckPropeties : BaseClass
    {
        protected CheckPropeties()
        {


        }

    }
}
