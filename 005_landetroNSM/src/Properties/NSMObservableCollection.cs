/*
 * The collection of the check tree (children of a folder, selected computers). It is the parent of
 * the items it holds and takes the object that holds it as its own parent, so each node finds its
 * folder through IChild.Parent, after a load from the file too.
 */
using System;
using System.Collections.ObjectModel;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Properties
{
    [Serializable]
    public class NSMObservableCollection<T> : ObservableCollection<T>, IChild
    {
        [NonSerialized]
        object _parent = null;

        object IChild.Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                foreach (T item in Items)
                    SetParent(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            SetParent(item);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            SetParent(item);
        }

        void SetParent(T item)
        {
            var child = item as IChild;
            if (child != null)
                child.Parent = this;
        }
    }
}
