/*
 * Abstract settings root shared by checks and folders, forming a tree through Children. Its four
 * section properties and Children carry EnsureNotNull, so the first read creates and stores an
 * instance parented to this object. Derived types can expose check-specific settings through
 * CustomPropertiesObject.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;
using renrorel;

namespace landetro.NSM.Properties

{
    [DataContract, Serializable]
    [CD("Check or folder properties")]
    public abstract class AllProperties : BaseClass
    {
        [DataMember, EnsureNotNull]
        public GeneralPropeties GeneralPropeties
        {
            get
            {
                return this.GetProperty<GeneralPropeties>(() => GeneralPropeties);
            }
            set
            {
                this.SetProperty<GeneralPropeties>(() => GeneralPropeties, value);
            }

        }
        [DataMember, EnsureNotNull]
        public ActionEvents ActionEvents
        {
            get
            {
                return this.GetProperty<ActionEvents>(() => ActionEvents);
            }
            set
            {
                this.SetProperty<ActionEvents>(() => ActionEvents, value);
            }
        }

        [DataMember, EnsureNotNull]
        public TargetComputers TargetComputers
        {
            get
            {
                return this.GetProperty<TargetComputers>(() => TargetComputers);
            }
            set
            {
                this.SetProperty<TargetComputers>(() => TargetComputers, value);
            }
        }

        [DataMember, EnsureNotNull]
        public ScheduleScanning ScheduleScaning
        {
            get
            {
                return this.GetProperty<ScheduleScanning>(() => ScheduleScaning);
            }
            set
            {
                this.SetProperty<ScheduleScanning>(() => ScheduleScaning, value);
            }
        }

        /// <summary>
        /// SkipDataErrorVerify makes the error indexer return null for Children when the collection
        /// implements IExDataErrorInfo, so a failing child does not make this object's NoError
        /// false.
        /// </summary>
        [DataMember, EnsureNotNull, SkipDataErrorVerify]
        public NSMObservableCollection<AllProperties> Children
        {
            get
            {
                return this.GetProperty<NSMObservableCollection<AllProperties>>(() => Children);
            }
            set
            {
                this.SetProperty<NSMObservableCollection<AllProperties>>(() => Children, value);
            }
        }
        /// <summary>
        /// Returns null unless a derived class supplies its custom properties.
        /// </summary>
        public virtual CheckPropeties CustomPropertiesObject { get { return null; } }


        /// <summary>
        /// Sets the item's parent before adding it, so its changes bubble up to this object.
        /// </summary>
        public void AddChildren(AllProperties item)
        {
            IChild child = item;
            if (child != null)
                child.Parent = this;
            Children.Add(item);
        }
        /// <summary>
        /// Does nothing for an item not in Children; a removed item keeps its Parent reference.
        /// </summary>
        public void RemoveChildren(AllProperties item)
        {
            if (!Children.Contains(item))
                return;
            Children.Remove(item);
        }
        /// <summary>
        /// Copies the whole object through a binary serialize and deserialize round trip, then
        /// empties the copy's Children; reading Children on the copy goes through EnsureNotNull, so
        /// a collection exists to clear.
        /// </summary>
        public AllProperties GetDetachedClone()
        {
            byte[] objectAsByteArray = Ex.BinSerialize(this);
            AllProperties newChek = Ex.BinDeserialize<AllProperties>(objectAsByteArray);
            newChek.Children.Clear();
            return newChek;
        }
    }
}
