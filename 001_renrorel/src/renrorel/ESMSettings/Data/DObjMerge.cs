using System;
using System.Collections.Generic;

namespace renrorel.ESMSettings.Data
{
    public partial class DObj
    {
        /// <summary>
        /// Merges an imported object into this one. Unless ignoreDate is set, an import that is not newer than this
        /// object is left out. The confirmation callback chooses: Merge (take the imported values), KeepExisting (keep
        /// this object and what is below it), MergeSubobjects (keep these values, merge the sub-objects), AddNew or
        /// Rename (add the import beside this object under a free name and a new id). Returns the full name of the
        /// object that holds the import.
        /// </summary>
        public string MergeObject(DObj obj, bool ignoreDate)
        {
            string fullName = GetFullName();
            if (!ignoreDate && obj.LastModTime <= m_lastModTime)
                return fullName;

            ActionType action = ActionType.MergeSubobjects;
            if (obj.GetValuesChecksum() != GetValuesChecksum())
                action = ESMSettingsManager.InvokeConfirmationCallback(fullName);

            switch (action)
            {
                case ActionType.KeepExisting:
                    return fullName;

                case ActionType.AddNew:
                case ActionType.Rename:
                    if (m_parent == null)
                        return fullName;
                    DObj added = obj.CloneObject();
                    added.Id = Guid.NewGuid();
                    int n = 2;
                    while (m_parent.Objs.ContainsKey(m_name + " (" + n + ")"))
                        n++;
                    added.Name = m_name + " (" + n + ")";
                    added.Parent = m_parent;
                    m_parent.Objs[added.Name] = added;
                    m_parent.IsModified = true;
                    return added.GetFullName();

                case ActionType.Merge:
                    foreach (KeyValuePair<string, DVal> val in obj.Vals)
                        m_vals[val.Key] = new DVal(CloneValue(val.Value.Value));
                    IsModified = true;
                    break;
            }

            foreach (DObj sub in obj.Objs.Values)
            {
                DObj local;
                if (m_objs.TryGetValue(sub.Name, out local))
                    local.MergeObject(sub, ignoreDate);
                else
                {
                    DObj added = sub.CloneObject();
                    added.Parent = this;
                    m_objs[added.Name] = added;
                    IsModified = true;
                }
            }
            return fullName;
        }
    }
}
