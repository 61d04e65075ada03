/*
 * Describes one node in a tree of rule folders: a folder has its own Guid, its child folders and
 * the rules it holds, plus a name, description, priority, parent Guid and log format.
 */
using System;
using System.Collections.Generic;

namespace renrorel.RulesConfig
{
    public class RuleFolder
    {
        /// <summary>
        /// Each new folder gets a fresh Guid and empty lists, but the setters can replace any of
        /// them, including with null.
        /// </summary>
        private Guid m_id = Guid.NewGuid();
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        private List<RuleFolder> m_subFolders = new List<RuleFolder>();
        public List<RuleFolder> SubFolders
        {
            get { return m_subFolders; }
            set { m_subFolders = value; }
        }

        private List<Rule> m_rules = new List<Rule>();
        public List<Rule> Rules
        {
            get { return m_rules; }
            set { m_rules = value; }
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// ParentId is a plain property: adding a folder to SubFolders does not set it, and it
        /// defaults to Guid.Empty.
        /// </summary>
        public Guid ParentId { get; set; }
        public string LogFormat { get; set; }
    }
}
