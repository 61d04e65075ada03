using System;

namespace renrorel.UsersSettings
{
    public class Group
    {
        public Group()
        {
        }

        private Guid m_id;
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private string m_description;
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        private int m_rights;
        public int Rights
        {
            get { return m_rights; }
            set { m_rights = value; }
        }
    }
}
