/*
 * The computers a check runs on (ids of the computers of the settings store), or those of its parent
 * folder.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.Properties
{
    [Serializable]
    [DataContract, TPC("Target computers"), CD("Target computers")]
    [CT("Target computers")]
    public class TargetComputers : CheckPropeties
    {
        [DataMember, DefaultValue(true)]
        public bool InheritFromParent
        {
            get
            {
                return GetProperty(() => InheritFromParent);
            }
            set
            {
                SetProperty(() => InheritFromParent, value);
            }
        }

        [DataMember, EnsureNotNull]
        public NSMObservableCollection<Guid> SelectedList
        {
            get
            {
                return GetProperty(() => SelectedList);
            }
            set
            {
                SetProperty(() => SelectedList, value);
            }
        }
    }
}
