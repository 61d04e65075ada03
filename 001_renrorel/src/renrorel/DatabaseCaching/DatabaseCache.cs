/*
 * Creates one auto-number generator and one table cache for each table name in a fixed list, once,
 * when the class is first used. Callers look entries up by table name in AutoNumbers or Tables. A
 * name outside the list is absent from both dictionaries.
 */
using System.Collections.Generic;

namespace renrorel.DatabaseCaching
{
    public static class DatabaseCache
    {
        /// <summary>
        /// Each name here gets an entry in both dictionaries, so adding a table to this list is
        /// enough for it to be cached and numbered.
        /// </summary>
        static string[] AutoNumberTables = {
            "ActionProfiles",
            "Profiles",
            "ProfileFolders",
            "Rules",       
            "Filters",        
            "FiltersLines",    
            "FiltersGroups",    
            "Groups",         
            "Users",          
            "ComputersGroups",
            "ComputersSettings",
            "EventsFolders",  
            "Logs",  
            "RelGroupToProfile",
            "RelComputerToProfile",
            "ConfigNVPs",
            "RelRuleToEventsLogs",
            "RelUserToGroup",
            "PannelInfo",
            "Views",
            "FieldValues",
            "EventsInfo"
        };

        static Dictionary<string, CodeAutoNumber> m_autoNumbers;
        static Dictionary<string, TableCache> m_tables;

        static DatabaseCache()
        {
            m_autoNumbers = new Dictionary<string, CodeAutoNumber>();
            m_tables = new Dictionary<string, TableCache>();

            foreach (string tableName in AutoNumberTables)
            {
                AutoNumbers[tableName] = new CodeAutoNumber(tableName);
                Tables[tableName] = new TableCache(tableName);
            }
        }

        public static Dictionary<string, CodeAutoNumber> AutoNumbers
        {
            get { return DatabaseCache.m_autoNumbers; }
        }

        public static Dictionary<string, TableCache> Tables
        {
            get { return DatabaseCache.m_tables; }
        }
    }
}
