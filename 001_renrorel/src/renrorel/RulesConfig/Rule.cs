/*
 * Describes one event rule: its matching filter and logs, classification, threshold settings and
 * the action to take. ActionProfile resolves the profile through RulesConfig on first use.
 * CloneRule builds a copy that shares no lists or filter with the original.
 */
using System;
using System.Collections.Generic;

namespace renrorel.RulesConfig
{
    public class Rule
    {
        Guid m_id = Guid.NewGuid();
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public Guid FolderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public int Priority { get; set; }

        /// <summary>
        /// The integer values run from 0 for Unclassified to 5 for Noise; UseDefault passes that
        /// number to GetDefaultActionProfile.
        /// </summary>
        public enum Classifications { Unclassified, Low, Medium, High, Critical, Noise }
        public Classifications Classification { get; set; }
        public enum ActionTypes { Ignore, UseDefault, UseAProfile };
        public ActionTypes ActionType { get; set; }

        public Guid ActionProfileId { get; set; }
        private ProfilesSettings.ActionProfile m_actionProfile = null;
        public ProfilesSettings.ActionProfile ActionProfile
        {
            // For Ignore nothing is looked up and null is returned. Once a profile is found it is
            // kept, so later changes to ActionType, Classification or ActionProfileId do not
            // change the result; a null lookup is tried again on the next read.
            get
            {
                if (m_actionProfile == null)
                {
                    switch (ActionType)
                    {
                        case ActionTypes.UseDefault:
                            m_actionProfile = RulesConfig.GetDefaultActionProfile((int)this.Classification);
                            break;
                        case ActionTypes.UseAProfile:
                            m_actionProfile = RulesConfig.GetActionProfile(ActionProfileId);
                            break;
                    }
                }
                return m_actionProfile;
            }
        }
        List<string> m_logFormats = new List<string>();
        public List<string> LogFormats
        {
            get { return m_logFormats; }
            set { m_logFormats = value; }
        }
        List<string> m_logNames = new List<string>();
        public List<string> LogNames
        {
            get { return m_logNames; }
            set { m_logNames = value; }
        }

        public bool ThresholdEnabled { get; set; }

        public int ThresholdMode { get; set; }
        public int ThresholdOccurences { get; set; }
        public int ThresholdInterval { get; set; }

        public enum NOTTypes { AnyTime, InsideNOT, OutsideNOT };
        public NOTTypes NOTTypeMatch { get; set; }
        public string Tag { get; set; }
        public FilteringConfig.Filter Filter { get; set; }
        public Rule()
        {
        }

        /// <summary>
        /// The copy keeps the same Id, gets a cloned Filter, so Filter must not be null, and gets
        /// its own LogFormats and LogNames lists; its cached profile starts unset, so it is
        /// resolved again.
        /// </summary>
        public Rule CloneRule()
        {
            Rule res = new Rule();
            res.ActionProfileId = this.ActionProfileId;
            res.ActionType = this.ActionType;
            res.Classification = this.Classification;
            res.Description = this.Description;
            res.Enabled = this.Enabled;

            res.Filter = this.Filter.Clone();
            res.FolderId = this.FolderId;
            res.Id = this.Id;
            res.Name = this.Name;
            res.NOTTypeMatch = this.NOTTypeMatch;
            res.Priority = this.Priority;
            res.Tag = this.Tag;
            res.ThresholdEnabled = this.ThresholdEnabled;
            res.ThresholdInterval = this.ThresholdInterval;
            res.ThresholdMode = this.ThresholdMode;
            res.ThresholdOccurences = this.ThresholdOccurences;
            res.LogFormats.AddRange(this.LogFormats);
            res.LogNames.AddRange(this.LogNames);
            return res;
        }
    }
}
