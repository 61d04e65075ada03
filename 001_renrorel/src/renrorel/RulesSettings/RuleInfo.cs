using renrorel;
using System;
using System.Collections.Generic;
using renrorel.FiltersSettings;
using System.Linq;
using renrorel.ProfilesSettings;

namespace renrorel.RulesSettings
{
    /// <summary>
    /// Structure representing properties of a defined rule.
    /// </summary>
    [Serializable]
    public class RuleInfo
    {
        private static string[] m_defaultProfiles = new string[] { "<!Unclassified!>", "<!Low!>", "<!Medium!>", "<!High!>","<!Critical!>","<!Noise!>" };
        private Guid m_id;
        private Guid m_profileId;
        private string m_name;
        private string m_description;
        private bool m_enabled;
        private int m_importance;
        private int m_priority;
        private System.Collections.Generic.List<Guid> m_eventsLogsIds;
        private RuleType m_type;
        private int m_actionType; //0 = no action, 1 = predefined action, 2 = custom action
        private static System.Collections.Generic.List<ProfilesSettings.ActionProfile> m_actionProfiles;
        private ProfilesSettings.ActionProfile m_actionProfile;
        private Guid m_actionProfileId;
        private bool m_enableThreshold;
        private int m_thresholdMode; //0 = instantly, 1 = buffer, 2 = hold, 3 = both
        private int m_thresholdOccurrences;
        private int m_thresholdInterval; //values in minutes
        private renrorel.FiltersSettings.Filter m_filter;
        private NOTType m_normalOperationalTime; //this informations are related to event types but they will be saved in this structure.
        private static DateTime m_lastModDate = DateTime.MinValue;
        private string m_tag;
        private System.Collections.Generic.List<string> m_w3cFolders;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RuleInfo()
        {
            RuleInfo.LoadDefaultProfiles();
            m_eventsLogsIds = new List<Guid>();
            m_actionProfile = null;
            m_importance = 0;
            m_filter = new Filter();
        }

        public static void LoadDefaultProfiles()
        {
            ConfigMgr.CfgMutex.WaitOne();
            try
            {
                if (m_lastModDate < ConfigMgr.LastUIActivity)
                {
                    m_lastModDate = ConfigMgr.LastUIActivity;
                    m_actionProfiles = new List<ProfilesSettings.ActionProfile>();
                    ProfilesSettings.ActionProfile profile;
                    foreach (string p in m_defaultProfiles)
                    {
                        profile = ProfilesManager.GetActionProfileByName(p);
                        m_actionProfiles.Add(profile);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
           
            ConfigMgr.CfgMutex.Release();
        }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Reference to the profile ID that the rule is part of.
        /// </summary>
        public Guid ProfileId
        {
            get { return m_profileId; }
            set { m_profileId = value; }
        }

        /// <summary>
        /// Rule name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Optional rule description.
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// True if the rule state is enabled, false otherwise.
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Importance of the rule.
        /// </summary>
        public int Importance
        {
            get { return m_importance; }
            set
            {
                ConfigMgr.CfgMutex.WaitOne();
                try
                {
                    LANDETROLog.LogInfo("Changing importance value {0} - {1}.", m_importance, value);
                    LANDETROLog.LogInfo("ActionType: {0} and action profiles count {1}", ActionType , m_actionProfiles.Count);
                    m_importance = value;

                    if (ActionType == 1)
                    {
                        if (Importance > 5)
                        {
                            LANDETROLog.LogWarning("Invalid importance value {0}, setting to 0", m_importance);
                            m_importance = 0;
                        }

                        m_actionProfile = m_actionProfiles[Importance];
                        m_actionProfileId = m_actionProfile.Id;
                    }
                    
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }


                ConfigMgr.CfgMutex.Release();
            }
        }

        /// <summary>
        /// Priority for the rules when evaluating them.
        /// Order 0 means highest priority.
        /// </summary>
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// List of event logs ids where the events will be evaluated against this rule.
        /// If it contains System.Guid.Zero, the rule will be evaluated for every event logs, regardless the specific event log modules ID.
		/// </summary>
        public System.Collections.Generic.List<Guid> EventsLogsIds
        {
            get { return m_eventsLogsIds; }
            set { m_eventsLogsIds = value; }
        }

        /// <summary>
        /// Type of the rule.
        /// </summary>
        public RuleType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Rule action type.
        /// 0: no action, 1: predefined action, 2: custom action.
        /// </summary>
        public int ActionType
        {
            get { return m_actionType; }
            set
            {
                ConfigMgr.CfgMutex.WaitOne();
                try
                {
                    LANDETROLog.LogInfo("Changing action type value {0} - {1}.", ActionType, value);
                    LANDETROLog.LogInfo("Importance: {0} and action profiles count {1}", Importance, m_actionProfiles.Count);
                    if (m_actionType == 1 && value != 1)
                    {
                        m_actionProfile = null;
                    }
                    m_actionType = value;
                    
                    if (ActionType == 1)
                    {
                        if (Importance > 5)
                        {
                            LANDETROLog.LogWarning("Invalid importance value {0}, setting to 0", m_importance);
                            m_importance = 0;
                        }

                        m_actionProfile = m_actionProfiles[Importance];
                        m_actionProfileId = m_actionProfile.Id;
                    }
                    

                    
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }


                ConfigMgr.CfgMutex.Release();
            }
        }

        /// <summary>
        /// ActionProfileId property - to hold profile ID for custom profiles.
        /// </summary>
        public Guid ActionProfileId
        {
            get { return m_actionProfileId; }
            set 
            {
                if (ActionType == 2)
                {
                    m_actionProfileId = value; 
                }
            }
        }

        /// <summary>
        /// True means that the threshold settings are enabled (event flooding protection), false otherwise.
        /// </summary>
        public bool EnableThreshold
        {
            get { return m_enableThreshold; }
            set { m_enableThreshold = value; }
        }

        /// <summary>
        /// The mode used when applying the threshold settings.
        /// 0: instantly, 1: buffer, 2: hold, 3: both (buffer + hold).
        /// </summary>
		public int ThresholdMode
        {
            get { return m_thresholdMode; }
            set { m_thresholdMode = value; }
        }

        /// <summary>
        /// Integer representing the number occurences allowed for the threshold.
        /// </summary>
		public int ThresholdOccurrences
        {
            get { return m_thresholdOccurrences; }
            set { m_thresholdOccurrences = value; }
        }

        /// <summary>
        /// Integer representing the number of minutes as the threshold interval.
        /// </summary>
		public int ThresholdInterval
        {
            get { return m_thresholdInterval; }
            set { m_thresholdInterval = value; }
        }

        /// <summary>
        /// The filter which will be applied to this rule.
        /// </summary>
        public renrorel.FiltersSettings.Filter Filter
        {
            get { return m_filter; }
            set { m_filter = value; }
        }

        // custom only

        /// <summary>
        /// The action profile that holds custom actions for this rule.
        /// </summary>
        public ProfilesSettings.ActionProfile ActionProfile
        {
            get
            {
                try
                {
                    if (m_actionProfile == null)
                        m_actionProfile = ProfilesManager.GetActionProfileById(ActionProfileId);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                    
                }
                return m_actionProfile;
            }
            set { m_actionProfile = value; }
        }

        /// <summary>
        /// Returns the NOT type of the event
        /// </summary>
        public NOTType NormalOperationalTime
        {
            get { return m_normalOperationalTime; }
            set { m_normalOperationalTime = value; }
        }

        /// <summary>
        /// Returns a tag for this rule. Tags are used for organizing rules.
        /// </summary>
        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Returns the actual folders to scan for this rule.
        /// </summary>
        public System.Collections.Generic.List<string> W3CFolders
        {
            get 
            {
                if (m_w3cFolders == null)
                {
                    m_w3cFolders = new List<string>();
                }
                return m_w3cFolders; 
            }
            set { m_w3cFolders = value; }
        }
    }
}
