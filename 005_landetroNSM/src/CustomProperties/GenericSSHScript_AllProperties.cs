/*
 * Pairs GenericSSHScript_CustomProperties with GenericSSHScript_Check; CreateCheck reads the
 * CheckType attribute to build that check.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Properties;
using static landetro.NSM.Utils;

namespace landetro.NSM.CustomProperties
{
    [Serializable]
    [CheckType(typeof(GenericSSHScript_Check))]
    [DataContract]
    public class  GenericSSHScript_AllProperties : CheckAllProperties<GenericSSHScript_CustomProperties>
    {
    }
}
