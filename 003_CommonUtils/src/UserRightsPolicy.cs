/*
 * Keeps one user's access rights as a map from feature ids to Rights values, together with the
 * user's Guid. CreateUserRightsPolicy fills every known id with one value, SetRightPolicy changes
 * single entries afterwards, and GetRightPolicy answers Read for any id never set.
 */
using System;
using System.Collections.Generic;
using renrorel.Authentication;

namespace CommonUtils
{
    // Holds a Dictionary with all rights (sets the read rights value to 
    // rights) and the userId.
    public class UserRightsPolicy
    {
        /// <summary>
        /// Keys use the default string comparer, so lookups are case-sensitive:
        /// "monitor.startservice" does not find "Monitor.StartService" and falls back to Read.
        /// </summary>
        Dictionary<string, Rights> userRights;
        private Guid userId;

        public UserRightsPolicy()
        {
            userRights = new Dictionary<string, Rights>();
        }

        public Guid UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Adds the id or overwrites its existing value, so the last call for an id wins.
        /// </summary>
        public void SetRightPolicy(string id, Rights right)
        { 
            if (userRights.ContainsKey(id))
            {
                userRights[id] = right;
            }
            else
            {
                userRights.Add(id, right);
            }
        }

        /// <summary>
        /// Ids absent from the map, misspelled ones included, get Rights.Read rather than an error.
        /// </summary>
        public Rights GetRightPolicy(string id)
        {
            if (userRights.ContainsKey(id))
            {
                return userRights[id];
            }
            else
            {
                return Rights.Read;
            }
        }

        // Creates a full list with all rigths
        public void CreateUserRightsPolicy(Rights rights,Guid userId)
        {
            // Every listed id receives the same rights value, replacing earlier entries, while ids
            // set before by SetRightPolicy but not in this list keep their values. To grant mixed
            // rights, call SetRightPolicy for the exceptions after this method.
            this.UserId = userId;
            // Monitor
            SetRightPolicy("Monitor.StartService", rights);
            SetRightPolicy("Monitor.EnableSyslogServer", rights);
            SetRightPolicy("Monitor.EnableSNMPServer", rights);
            SetRightPolicy("Monitor.ClearStatistics", rights);
            SetRightPolicy("Monitor.ClearMessages", rights);
            // Event Sources
            SetRightPolicy("EventSources.Computers", rights);
            SetRightPolicy("EventSources.Databases", rights);
            // Processing Rules
            SetRightPolicy("ProcessingRules.Windows", rights);
            SetRightPolicy("ProcessingRules.SQLServer", rights);
            SetRightPolicy("ProcessingRules.W3C", rights);
            SetRightPolicy("ProcessingRules.Syslog", rights);
            SetRightPolicy("ProcessingRules.SNMP", rights);
            SetRightPolicy("ProcessingRules.ORACLE", rights);
            // Options
            SetRightPolicy("Options.DefaultClassificationActions", rights);
            SetRightPolicy("Options.Users", rights);
            SetRightPolicy("Options.Groups", rights);
            SetRightPolicy("Options.Login", rights);
            SetRightPolicy("Options.AlertingOptions", rights);
            SetRightPolicy("Options.Anon", rights);
            SetRightPolicy("Options.Syslog", rights);
            SetRightPolicy("Options.SNMP", rights);
            SetRightPolicy("Options.Performance", rights);
            SetRightPolicy("Options.Audit", rights);
            SetRightPolicy("Options.DatabaseBackend", rights);
            SetRightPolicy("Options.DatabaseOperations", rights);
            SetRightPolicy("Options.CustomEventLogs", rights);
            // Event Browser
            SetRightPolicy("EventsBrowser.Windows", rights);
            SetRightPolicy("EventsBrowser.SQLServer", rights);
            SetRightPolicy("EventsBrowser.W3C", rights);
            SetRightPolicy("EventsBrowser.Syslog", rights);
            SetRightPolicy("EventsBrowser.SNMP", rights);
            // ImportExportWizard, Licensing and CheckForUpdates have no group prefix, so callers
            // must ask for them by these bare names.
            SetRightPolicy("ImportExportWizard", rights);
            // Help Menu
            SetRightPolicy("Licensing", rights);
            SetRightPolicy("CheckForUpdates", rights);

        }
    }
}
