/*
 * Serializable record of one changed database item, with its name, item type, change kind, profile
 * type and numeric id. It can also carry an arbitrary Data object, which is never serialized.
 */
using System;

namespace renrorel.ESMSettings
{
    [Serializable]
    public class UpdatedDBItem
    {
        string m_name;
        /// <summary>
        /// Item name: can be User, Group (nameAndDomain) or computer (only name).
        /// this parameter will be used for identifying also to modified settings at db level import
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Excluded from serialization, so a deserialized item always has Data null whatever it
        /// held before.
        /// </summary>
        [NonSerialized]
        object m_data;
        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        DbItemType m_type;

        public DbItemType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        DbItemChangeType m_changeType;

        public DbItemChangeType ChangeType
        {
            get { return m_changeType; }
            set { m_changeType = value; }
        }

        ProfilesSettings.ProfileType m_profileType;

        public ProfilesSettings.ProfileType ProfileType
        {
            get { return m_profileType; }
            set { m_profileType = value; }
        }

        int m_id;

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public UpdatedDBItem()
        {
            Data = null;
        }

        /// <summary>
        /// Id and ProfileType keep their default values here and must be set separately.
        /// </summary>
        public UpdatedDBItem(string name, DbItemType type, DbItemChangeType changeType)
        {
            Name = name;
            Type = type;
            ChangeType = changeType;
            Data = null;
        }
    }
}
