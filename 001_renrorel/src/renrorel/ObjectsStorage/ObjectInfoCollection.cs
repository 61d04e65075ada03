/*
 * Collection of ObjectInfo that can be looked up by StringId; adding two items with the same
 * StringId throws ArgumentException.
 */
using System;
using System.Collections.ObjectModel;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class ObjectInfoCollection : KeyedCollection<string, ObjectInfo>
    {
        public ObjectInfoCollection()
            : base()
        {
        }
        protected override string GetKeyForItem(ObjectInfo item)
        {
            return item.StringId;
        }
    }
}
