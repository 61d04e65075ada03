/*
 * Collection of InfoNvp that can be looked up by Key; adding a second item with an existing key
 * throws ArgumentException.
 */
using System;
using System.Collections.ObjectModel;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class StringNvpCollection : KeyedCollection<string, InfoNvp>
    {
        public StringNvpCollection()
            : base()
        {
        }
        protected override string GetKeyForItem(InfoNvp item)
        {
            return item.Key;
        }
    }
}
