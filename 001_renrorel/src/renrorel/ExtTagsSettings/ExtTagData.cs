/*
 * Serializable pair of a name and a hash string, with the public parameterless constructor that
 * XmlSerializer requires.
 */
using System;

namespace renrorel.ExtTagsSettings
{
    [Serializable]
    public class ExtTagData
    {
        private string m_hash;
        private string m_name;


        public ExtTagData()
        { }
        public string Hash
        {
            get { return m_hash; }
            set { m_hash = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }
}
