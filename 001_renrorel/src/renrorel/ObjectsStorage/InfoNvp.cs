/*
 * Serializable key/value string pair. StringNvpCollection uses Key as its lookup key, and the
 * parameterless constructor plus setters let XmlSerializer rebuild it.
 */
using System;

namespace renrorel.ObjectsStorage
{
    [Serializable]
    public class InfoNvp
    {
        string m_key;
        string m_value;


        public InfoNvp()
        { }
        public InfoNvp(string key, string value)
        {
            Key = key;
            Value = value;
        }
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
