/*
 * Names the stored settings objects by dot-separated paths in which each segment nests under the
 * one before, so "ESM Settings.Processing.Rules" sits under "ESM Settings.Processing".
 * GetDefaultObjectsNames collects a subset of these paths into a fresh list on each call, and
 * IsDefaultObject tests a name against that list.
 */
using System;
using System.Collections.Generic;

namespace renrorel.ESMSettings
{
    public static class SettingsConstants
    {
        /// <summary>
        /// Root of the event-management tree; every ESM_SETTINGS_* value starts with this segment,
        /// and because matching is exact, the spelling and case of each segment must stay as they
        /// are.
        /// </summary>
        public const string ESM_SETTINGS = "ESM Settings";
        public const string ESM_SETTINGS_PROCESSING = "ESM Settings.Processing";
        public const string ESM_SETTINGS_PROCESSING_ACTION_PROFILES = "ESM Settings.Processing.Action Profiles";
        /// <summary>
        /// Not among the default names returned below, so IsDefaultObject gives false for it.
        /// </summary>
        public const string ESM_SETTINGS_PROCESSING_RULES = "ESM Settings.Processing.Rules";

        public const string ESM_SETTINGS_SOURCES = "ESM Settings.Event Sources";
        public const string ESM_SETTINGS_SOURCES_COMPUTER_GROUPS = "ESM Settings.Event Sources.Computer Groups";
        public const string ESM_SETTINGS_SOURCES_SQL_SERVER_GROUPS = "ESM Settings.Event Sources.SQL Server Groups";

        public const string ESM_SETTINGS_AUTHENTICATION = "ESM Settings.Authentication";
        public const string ESM_SETTINGS_AUTHENTICATION_USERS = "ESM Settings.Authentication.Users";
        public const string ESM_SETTINGS_AUTHENTICATION_GROUPS = "ESM Settings.Authentication.Groups";


        /// <summary>
        /// Syslog Server, Databases, Database Operations and Event Logs have no child paths defined
        /// in this class.
        /// </summary>
        public const string ESM_SETTINGS_SYSLOG_SERVER = "ESM Settings.Syslog Server";
        public const string ESM_SETTINGS_DATABASES = "ESM Settings.Databases";

        public const string ESM_SETTINGS_DB_OPS = "ESM Settings.Database Operations";

        public const string ESM_SETTINGS_EVENT_LOGS = "ESM Settings.Event Logs";

        /// <summary>
        /// Only this parent path is a default object; none of the children below, whose last
        /// segments mix lowercase and capitalised forms, is in the default list.
        /// </summary>
        public const string ESM_SETTINGS_ADVANCED = "ESM Settings.Advanced Settings";
        public const string ESM_SETTINGS_ADVANCED_SYSLOG_CONFUGURATION = "ESM Settings.Advanced Settings.syslogConfiguration";
        public const string ESM_SETTINGS_ADVANCED_COMPUTERS = "ESM Settings.Advanced Settings.computers";
        public const string ESM_SETTINGS_ADVANCED_INITIALIZER = "ESM Settings.Advanced Settings.initializer";
        public const string ESM_SETTINGS_ADVANCED_IMPORT_EXPORT = "ESM Settings.Advanced Settings.importExport";
        public const string ESM_SETTINGS_ADVANCED_SNMP_TRAPS_CONFIGURATION = "ESM Settings.Advanced Settings.snmpTrapsConfiguration";
        public const string ESM_SETTINGS_ADVANCED_USERS_AND_GROUPS = "ESM Settings.Advanced Settings.UsersAndGroups";
        public const string ESM_SETTINGS_ADVANCED_MAIN_APP = "ESM Settings.Advanced Settings.MainApp";
        public const string ESM_SETTINGS_ADVANCED_MONITOR = "ESM Settings.Advanced Settings.monitor";
        public const string ESM_SETTINGS_ADVANCED_MAINTENANCE = "ESM Settings.Advanced Settings.maintenance";
        public const string ESM_SETTINGS_ADVANCED_EVT_EXTRACTOR = "ESM Settings.Advanced Settings.evtextractor";
        public const string ESM_SETTINGS_ADVANCED_DB_MAINTENANCE = "ESM Settings.Advanced Settings.dbmaintenance";
        public const string ESM_SETTINGS_ADVANCED_EVENT_BROWSERS = "ESM Settings.Advanced Settings.eventbrowsers";
        public const string ESM_SETTINGS_ADVANCED_AUDIT_SETTINGS = "ESM Settings.Advanced Settings.Audit Settings";
        public const string ESM_SETTINGS_ADVANCED_PERFORMANCE = "ESM Settings.Advanced Settings.Performance";
        public const string ESM_SETTINGS_ADVANCED_USERS_LOGIN = "ESM Settings.Advanced Settings.UserLogin";
        public const string ESM_SETTINGS_ADVANCED_ENCRYPTION_SETTINGS = "ESM Settings.Advanced Settings.Encryption Settings";
        /// <summary>
        /// Monitor and both its children, Views and Panels, are default objects.
        /// </summary>
        public const string ESM_SETTINGS_MONITOR = "ESM Settings.Monitor";
        public const string ESM_SETTINGS_MONITOR_VIEWS = "ESM Settings.Monitor.Views";
        public const string ESM_SETTINGS_MONITOR_PANELS = "ESM Settings.Monitor.Panels";

        public const string ESM_SETTINGS_BROWSERS = "ESM Settings.Filtering";

        /// <summary>
        /// Second root, for settings outside the event-management tree, with the alerting channels
        /// and licensing beneath it.
        /// </summary>
        public const string GENERAL_SETTINGS = "General Settings";
        public const string GENERAL_SETTINGS_ALERTING = "General Settings.Alerting Options";
        public const string GENERAL_SETTINGS_ALERTING_EMAIL = "General Settings.Alerting Options.Email";
        public const string GENERAL_SETTINGS_ALERTING_EMAIL_SERVERS = "General Settings.Alerting Options.Email.Servers";
        public const string GENERAL_SETTINGS_ALERTING_SMS = "General Settings.Alerting Options.SMS";
        public const string GENERAL_SETTINGS_ALERTING_NETWORK = "General Settings.Alerting Options.Network";
        public const string GENERAL_SETTINGS_LICENSING = "General Settings.Licensing";

        /// <summary>
        /// Neither service-state path is in the default list.
        /// </summary>
        public const string ESM_SERVICE_STATE = "ESM Service State";
        public const string ESM_SERVICE_STATE_DATABASE_OPERATIONS = "ESM Service State.Database Operations";
        /// <summary>
        /// Builds a new list on every call, so a caller may change the returned list without
        /// affecting later calls or IsDefaultObject.
        /// </summary>
        public static List<String> GetDefaultObjectsNames()
        {
            return new List<String>{ESM_SETTINGS,
                ESM_SETTINGS_PROCESSING,
                ESM_SETTINGS_PROCESSING_ACTION_PROFILES,
                ESM_SETTINGS_SOURCES,
                ESM_SETTINGS_SOURCES_COMPUTER_GROUPS,
                ESM_SETTINGS_SOURCES_SQL_SERVER_GROUPS,
                ESM_SETTINGS_SOURCES,
                ESM_SETTINGS_SOURCES_COMPUTER_GROUPS,
                ESM_SETTINGS_SOURCES_SQL_SERVER_GROUPS,
                ESM_SETTINGS_AUTHENTICATION,
                ESM_SETTINGS_AUTHENTICATION_USERS,
                ESM_SETTINGS_AUTHENTICATION_GROUPS,
                ESM_SETTINGS_SYSLOG_SERVER,
                ESM_SETTINGS_DATABASES,
                ESM_SETTINGS_DB_OPS,
                ESM_SETTINGS_EVENT_LOGS,
                ESM_SETTINGS_ADVANCED,
                ESM_SETTINGS_MONITOR,
                ESM_SETTINGS_MONITOR_PANELS,
                ESM_SETTINGS_MONITOR_VIEWS,
                ESM_SETTINGS_BROWSERS,
                GENERAL_SETTINGS,
                GENERAL_SETTINGS_ALERTING,
                GENERAL_SETTINGS_ALERTING_EMAIL,
                GENERAL_SETTINGS_ALERTING_EMAIL_SERVERS,
                GENERAL_SETTINGS_ALERTING_SMS,
                GENERAL_SETTINGS_ALERTING_NETWORK,
                GENERAL_SETTINGS, GENERAL_SETTINGS_ALERTING,
                GENERAL_SETTINGS_ALERTING_EMAIL,
                GENERAL_SETTINGS_ALERTING_EMAIL_SERVERS,
                GENERAL_SETTINGS_ALERTING_NETWORK,
                GENERAL_SETTINGS_ALERTING_SMS,
                GENERAL_SETTINGS_LICENSING
            };
        }

        /// <summary>
        /// True only for an exact, case-sensitive match against the default list, so "esm settings"
        /// gives false; a null name also gives false, since List.Contains accepts null.
        /// </summary>
        public static Boolean IsDefaultObject(string objectName)
        {
            Boolean res = false;
            try
            {
                List<string> defaultObjects = GetDefaultObjectsNames();
                res = defaultObjects.Contains(objectName);
            }
            catch (Exception ex)
            {
                res = false;
                LANDETROLog.LogException(ex);
            }
            return res;
        }
    }

}
