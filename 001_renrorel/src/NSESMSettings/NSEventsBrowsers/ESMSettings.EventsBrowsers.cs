/*
 * Names the fixed settings nodes of the events browsers, one static class per node, each returning
 * its node from renrorel.ConfigMgr.LocObj by a hard-coded dotted id. The ids form a tree: Events
 * Browsers, then one node per source (Windows, W3C, Syslog, Sql Audit, Oracle Audit, SNMP Traps),
 * each with Queries and Color Filters children. Nothing links the classes in code; the hierarchy
 * exists only in the id strings, so renaming a segment means editing the parent and both children
 * together. Each _DObj read performs a new lookup.
 */
using System;
using renrorel.ESMSettings.Data;
using EncryptionModule;
using System.Data.OleDb;
using System.Data.Common;

namespace NSESMSettings.NSEventsBrowsers
{
    /// <summary>
    /// Root node for the browsers; the per-source classes below spell out this prefix in full
    /// instead of deriving it from here.
    /// </summary>
    public static class O_EventsBrowsers
    {
        private  const string OBJECT_ID = "ESM Settings.Events Browsers";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSWindows
{
    public static class O_Windows
    {
        /// <summary>
        /// One segment below the root; Windows here must match the start of the Queries and Color
        /// Filters ids that follow.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Windows";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSWindows.NSWindowsQueries
{
    public static class O_WindowsQueries
    {
        /// <summary>
        /// The full path is repeated literally, so it will not follow a change to O_Windows' id.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Windows.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSWindows.NSWindowsColorFilters
{
    public static class O_WindowsColorFilters
    {
        /// <summary>
        /// Segment names may contain spaces, as in Color Filters; the id is used exactly as
        /// written.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Windows.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSW3C
{
    public static class O_W3C
    {
        /// <summary>
        /// W3C source node, shaped like the Windows branch with Queries and Color Filters beneath
        /// it.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.W3C";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSW3C.NSW3CQueries
{
    public static class O_W3CQueries
    {
        /// <summary>
        /// Sits beside W3C Color Filters; both are children of W3C only by sharing its prefix.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.W3C.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSW3C.NSW3CColorFilters
{
    public static class O_W3CColorFilters
    {
        /// <summary>
        /// Mirrors the Windows Color Filters id with only the source segment changed.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.W3C.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSyslog
{
    public static class O_Syslog
    {
        /// <summary>
        /// Syslog source node; its two children below reuse this exact string as their prefix.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Syslog";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSyslog.NSSyslogQueries
{
    public static class O_SyslogQueries
    {
        /// <summary>
        /// LocObj receives the whole dotted path, not a path relative to O_Syslog.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Syslog.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSyslog.NSSyslogColorFilters
{
    public static class O_SyslogColorFilters
    {
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Syslog.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSQLServer
{
    public static class O_SQLServer
    {
        /// <summary>
        /// The namespace and class say SQLServer, but the stored id segment is Sql Audit; the
        /// string, not the type name, decides which node is loaded.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Sql Audit";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSQLServer.NSSQLServerQueries
{
    public static class O_SQLServerQueries
    {
        /// <summary>
        /// Uses the Sql Audit segment too, keeping it under the same node as O_SQLServer.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Sql Audit.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSQLServer.NSSQLServerColorFilters
{
    public static class O_SQLServerColorFilters
    {
        /// <summary>
        /// Likewise Sql Audit, with Color Filters spelled with a space as in the other branches.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Sql Audit.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSOracleAudit
{
    public static class O_OracleAudit
    {
        /// <summary>
        /// The child classes drop Audit from their names, but all three Oracle ids contain Oracle
        /// Audit.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Oracle Audit";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSOracleAudit.NSOracleQueries
{
    public static class O_OracleQueries
    {
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Oracle Audit.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSOracleAudit.NSOracleColorFilters
{
    public static class O_OracleColorFilters
    {
        /// <summary>
        /// Placed under Oracle Audit, as its id shows.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.Oracle Audit.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSNMPTraps
{
    public static class O_SNMPTraps
    {
        /// <summary>
        /// SNMP Traps node; the children below must repeat SNMP Traps with the space intact.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.SNMP Traps";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSNMPTraps.NSSNMPTrapsQueries
{
    public static class O_SNMPTrapsQueries
    {
        /// <summary>
        /// Addressed by its full dotted path like every class in this file.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.SNMP Traps.Queries";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
namespace NSESMSettings.NSEventsBrowsers.NSSNMPTraps.NSSNMPTrapsColorFilters
{
    public static class O_SNMPTrapsColorFilters
    {
        /// <summary>
        /// Last branch; another source would follow the same three ids: the source, then its
        /// Queries and Color Filters.
        /// </summary>
        private  const string OBJECT_ID = "ESM Settings.Events Browsers.SNMP Traps.Color Filters";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
}
