/*
 * Serializable record for one indexed object: its composite string key, its numeric id and a
 * collection of named properties. The properties just store their fields, and Info stays null
 * until set.
 */
using System;
using System.Xml.Serialization;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class ObjectInfo
    {
        string m_stringId;
        int m_id;
        PropertyInfoCollection m_collection;

        public ObjectInfo()
        {
        }

        public string StringId
        {
            get { return m_stringId; }
            set { m_stringId = value; }
        }
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public PropertyInfoCollection Info
        {
            get { return m_collection; }
            set { m_collection = value; }
        }
    }
}
