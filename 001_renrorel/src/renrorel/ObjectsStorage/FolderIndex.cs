/*
 * Serializable index that hands out ascending integer ids per type name and keeps one ObjectInfo
 * per object under the key typeName_id. GenerateId uses the per-type counters in ObjectTypes.
 * GetObjectInfo, SetObjectInfo and ClearObjectInfo read and replace entries in ObjectInfos, and
 * QueryObjectId searches those entries by a property value.
 */
using System;
using System.Xml.Serialization;

namespace renrorel.ObjectsStorage
{
    [Serializable]
   [XmlInclude(typeof(ObjectInfo)), XmlInclude(typeof(ObjectTypeInfo))]
    public class FolderIndex
    {
        ObjectTypeCollection m_objectTypes;

        // Object relations
        ObjectInfoCollection m_objectInfos;

        public FolderIndex()
        {
            m_objectTypes = new ObjectTypeCollection();
            m_objectInfos = new ObjectInfoCollection();
        }

        public int GenerateId(String typeName)
        {
            if (!m_objectTypes.Contains(typeName))
            {
                ObjectTypeInfo nfo = new ObjectTypeInfo();
                nfo.TypeName = typeName;
                m_objectTypes.Add(nfo);
            }
            ObjectTypeInfo info = m_objectTypes[typeName];
            // A new type starts at LastId 0, so its ids run 1, 2, 3. ClearObjectInfo does not
            // lower the counter, so a cleared id is not handed out again here.
            return ++info.LastId;
        }

        public ObjectInfo GetObjectInfo(String typeName, int id)
        {
            // The key joins type and id; for example, "Rule" and 4 give "Rule_4".
            String stringId = typeName + '_' + id.ToString();
            // A missing entry is created and stored instead of returning null; its Info collection
            // is left null.
            if (!m_objectInfos.Contains(stringId))
            {
                ObjectInfo info = new ObjectInfo();
                info.Id = id;
                info.StringId = stringId;
                m_objectInfos.Add(info);
            }

            return m_objectInfos[stringId];
        }

        public void SetObjectInfo(String typeName, int id, ObjectInfo info)
        {
            String stringId = typeName + '_' + id.ToString();
            // Key and id are overwritten from the arguments, and any existing entry under that key
            // is replaced.
            info.StringId = stringId;
            info.Id = id;
            if (m_objectInfos.Contains(stringId))
            {
                m_objectInfos.Remove(stringId);
            }
            m_objectInfos.Add(info);
        }

        public void ClearObjectInfo(String typeName, int id)
        {
            String stringId = typeName + '_' + id.ToString();
            if (m_objectInfos.Contains(stringId))
            {
                m_objectInfos.Remove(stringId);
            }
        }

        public int QueryObjectId(String typeName, String propName, String propValue)
        {
            int ret = -1;
            try
            {
                foreach (ObjectInfo objectInfo in m_objectInfos)
                {
                    // Rebuilding the key checks the type, since an id alone repeats across types;
                    // the first match in collection order wins.
                    if (objectInfo.StringId == typeName + '_' + objectInfo.Id.ToString() &&
                        objectInfo.Info.Contains(propName) &&
                        objectInfo.Info[propName].Value == propValue)
                    {
                        ret = objectInfo.Id;
                        break;
                    }
                }
                if (-1 == ret)
                {
                    LANDETROLog.LogWarning("Query id failed; type:{0}, prop:{1}, val:{2}", typeName, propName, propValue);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }

            // -1 means no match was found or an exception was caught.
            return ret;
        }
      
        public ObjectTypeCollection ObjectTypes
        {
            get { return m_objectTypes; }
            set { m_objectTypes = value; }
        }

        public ObjectInfoCollection ObjectInfos
        {
            get { return m_objectInfos; }
            set { m_objectInfos = value; }
        }
    }
}
