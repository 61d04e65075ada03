/*
 * Adds a script file and a parameter string to the inherited test credentials. Both go through
 * GetProperty and SetProperty, so unlike the credentials they live in the BaseClass dictionary and
 * take part in NoError, SaveState and CopyData.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.CustomProperties
{
    [DataContract, Serializable]
    [CT("Generic secure shell (SSH)")]
    [TPC("Custom properties")]
    [CD("Allows you to create custom monitor functions which can be remotely executed on Unix/Linux based computer through the Secure Shell (SSH) service running on that computer")]
    [Linux]
    [CheckCategory(CheckCategories.LinuxUnixOS, CheckCategories.Generic)]
    public class GenericSSHScript_CustomProperties : CustomCheckPropeties
    {
        [DataMember, NotNullOrWhiteSpace]
        public string ScriptFile
        {
            get
            {
                // No EnsureNotNull here, so an unset script file reads as null.
                return this.GetProperty<string>(() => ScriptFile);
            }
            set
            {
                this.SetProperty<string>(() => ScriptFile, value);
            }
        }

        [DataMember]
        public string Parameters
        {
            get
            {
                return this.GetProperty<string>(() => Parameters);
            }
            set
            {
                this.SetProperty<string>(() => Parameters, value);
            }
        }
    }
}
