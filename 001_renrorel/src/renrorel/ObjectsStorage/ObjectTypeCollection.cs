/*
 * Keyed collection of per-type id counters, keyed by each item's TypeName, so a type name can
 * appear only once.
 */
using System.Collections.ObjectModel;

namespace renrorel.ObjectsStorage
{
    [System.Serializable]
    public class ObjectTypeCollection : KeyedCollection<string, ObjectTypeInfo>
    {
        public ObjectTypeCollection()
            :
            base()
        {
        }

        protected override string GetKeyForItem(ObjectTypeInfo item)
        {
            return item.TypeName;
        }
    }
}
