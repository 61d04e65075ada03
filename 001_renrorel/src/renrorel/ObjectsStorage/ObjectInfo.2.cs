/*
 * Serializable record of an object with a numeric id, a string id and a collection of named string
 * values. Info starts as an empty collection, and ObjectInfoCollection indexes records by
 * StringId.
 */
using System;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class ObjectInfo
    {
        int m_id;
        string m_stringId;
        StringNvpCollection m_info;
        public ObjectInfo()
        {
            m_info = new StringNvpCollection();
        }

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public StringNvpCollection Info
        {
            get { return m_info; }
            set { m_info = value; }
        }
        public string StringId
        {
            get { return m_stringId; }
            set { m_stringId = value; }
        }

    }
}
