/*
 * Serializable per-type counter holding a type name and the last id given out for it; it starts at
 * 0, so FolderIndex's first id is 1.
 */
using System;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class ObjectTypeInfo
    {
        String m_typeName;
        int m_lastId;

        public ObjectTypeInfo()
        {
            m_lastId = 0;
        }

        public String TypeName
        {
            get { return this.m_typeName; }
            set { this.m_typeName = value; }
        }

        public int LastId
        {
            get { return this.m_lastId; }
            set { this.m_lastId = value; }
        }
    }
}
