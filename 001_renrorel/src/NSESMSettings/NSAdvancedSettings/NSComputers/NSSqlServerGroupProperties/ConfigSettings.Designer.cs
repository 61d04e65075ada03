#pragma warning disable 1591

namespace NSESMSettings.NSAdvancedSettings.NSComputers.NSSqlServerGroupProperties {
    
    
    /// <summary>
    /// This class represents the strongly typed object SqlServerGroupProperties.
    /// </summary>
    public static class O_SqlServerGroupProperties {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.computers.Sql Server Group Properties";

        /// <summary>
        /// Gets/sets the value of "Enabled" setting. Initial value: true
        /// </summary>
        public static bool Enabled {
            get {
                var defaultValue = true;
                if ((_DObj.Vals.ContainsKey("enabled") == false)) {
                    _DObj["enabled"] = defaultValue;
                }
                return ((bool)(_DObj["enabled"]));
            }
            set {
                _DObj["enabled"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "NormalOpTime" setting. Initial value: "1fe00,1fe00,1fe00,1fe00,1fe00,0,0,"
        /// </summary>
        public static string NormalOpTime {
            get {
                var defaultValue = "1fe00,1fe00,1fe00,1fe00,1fe00,0,0,";
                if ((_DObj.Vals.ContainsKey("normalOpTime") == false)) {
                    _DObj["normalOpTime"] = defaultValue;
                }
                return ((string)(_DObj["normalOpTime"]));
            }
            set {
                _DObj["normalOpTime"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSInitializer {
    
    
    /// <summary>
    /// This class represents the strongly typed object Initializer.
    /// </summary>
    public static class O_Initializer {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.initializer";

        /// <summary>
        /// Gets/sets the value of "ShowAtStartup" setting. Initial value: "1"
        /// </summary>
        public static string ShowAtStartup {
            get {
                var defaultValue = "1";
                if ((_DObj.Vals.ContainsKey("showAtStartup") == false)) {
                    _DObj["showAtStartup"] = defaultValue;
                }
                return ((string)(_DObj["showAtStartup"]));
            }
            set {
                _DObj["showAtStartup"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "CheckVersionAtStartup" setting. Initial value: true
        /// </summary>
        public static bool CheckVersionAtStartup {
            get {
                var defaultValue = true;
                if ((_DObj.Vals.ContainsKey("CheckVersionAtStartup") == false)) {
                    _DObj["CheckVersionAtStartup"] = defaultValue;
                }
                return ((bool)(_DObj["CheckVersionAtStartup"]));
            }
            set {
                _DObj["CheckVersionAtStartup"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSImportExport {
    
    
    /// <summary>
    /// This class represents the strongly typed object ImportExport.
    /// </summary>
    public static class O_ImportExport {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.importExport";

        /// <summary>
        /// Gets/sets the value of "Enabled" setting. Initial value: "true"
        /// </summary>
        public static string Enabled {
            get {
                var defaultValue = "true";
                if ((_DObj.Vals.ContainsKey("enabled") == false)) {
                    _DObj["enabled"] = defaultValue;
                }
                return ((string)(_DObj["enabled"]));
            }
            set {
                _DObj["enabled"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "EsmInstanceId" setting. Initial value: Environment.MachineName + "_" + Math.Abs (Guid.NewGuid
        /// ().GetHashCode ()).ToString()
        /// </summary>
        public static string EsmInstanceId {
            get {
                var defaultValue = (System.Environment.MachineName + ("_" + System.Math.Abs(System.Guid.NewGuid().GetHashCode()).ToString()));
                if ((_DObj.Vals.ContainsKey("esmInstanceId") == false)) {
                    _DObj["esmInstanceId"] = defaultValue;
                }
                return ((string)(_DObj["esmInstanceId"]));
            }
            set {
                _DObj["esmInstanceId"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSUserLogin {
    
    
    /// <summary>
    /// This class represents the strongly typed object UserLogin.
    /// </summary>
    public static class O_UserLogin {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.UserLogin";

        /// <summary>
        /// Gets/sets the value of "Username" setting. Initial value: ""
        /// </summary>
        public static string Username {
            get {
                var defaultValue = "";
                if ((_DObj.Vals.ContainsKey("Username") == false)) {
                    _DObj["Username"] = defaultValue;
                }
                return ((string)(_DObj["Username"]));
            }
            set {
                _DObj["Username"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "Password" setting. Initial value: ""
        /// </summary>
        public static string Password {
            get {
                var defaultValue = "";
                if ((_DObj.Vals.ContainsKey("Password") == false)) {
                    _DObj["Password"] = defaultValue;
                }
                return ((string)(_DObj["Password"]));
            }
            set {
                _DObj["Password"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "RememberPassword" setting. Initial value: false
        /// </summary>
        public static bool RememberPassword {
            get {
                var defaultValue = false;
                if ((_DObj.Vals.ContainsKey("RememberPassword") == false)) {
                    _DObj["RememberPassword"] = defaultValue;
                }
                return ((bool)(_DObj["RememberPassword"]));
            }
            set {
                _DObj["RememberPassword"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSUsersAndGroups {
    
    
    /// <summary>
    /// This class represents the strongly typed object UsersAndGroups.
    /// </summary>
    public static class O_UsersAndGroups {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.UsersAndGroups";

        /// <summary>
        /// Gets/sets the value of "EventsManagerAdministrator" setting. Initial value: "EventsManagerAdministrator"
        /// </summary>
        public static string EventsManagerAdministrator {
            get {
                var defaultValue = "EventsManagerAdministrator";
                if ((_DObj.Vals.ContainsKey("EventsManagerAdministrator") == false)) {
                    _DObj["EventsManagerAdministrator"] = defaultValue;
                }
                return ((string)(_DObj["EventsManagerAdministrator"]));
            }
            set {
                _DObj["EventsManagerAdministrator"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "EventsManagerAdministratorsGroup" setting. Initial value: "EventsManagerAdministrators"
        /// </summary>
        public static string EventsManagerAdministratorsGroup {
            get {
                var defaultValue = "EventsManagerAdministrators";
                if ((_DObj.Vals.ContainsKey("EventsManagerAdministratorsGroup") == false)) {
                    _DObj["EventsManagerAdministratorsGroup"] = defaultValue;
                }
                return ((string)(_DObj["EventsManagerAdministratorsGroup"]));
            }
            set {
                _DObj["EventsManagerAdministratorsGroup"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSMainApp {
    
    
    /// <summary>
    /// This class represents the strongly typed object MainApp.
    /// </summary>
    public static class O_MainApp {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.MainApp";

        /// <summary>
        /// Gets/sets the value of "FirstTime" setting. Initial value: "1"
        /// </summary>
        public static string FirstTime {
            get {
                var defaultValue = "1";
                if ((_DObj.Vals.ContainsKey("FirstTime") == false)) {
                    _DObj["FirstTime"] = defaultValue;
                }
                return ((string)(_DObj["FirstTime"]));
            }
            set {
                _DObj["FirstTime"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "Enabled" setting. Initial value: true
        /// </summary>
        public static bool Enabled {
            get {
                var defaultValue = true;
                if ((_DObj.Vals.ContainsKey("Enabled") == false)) {
                    _DObj["Enabled"] = defaultValue;
                }
                return ((bool)(_DObj["Enabled"]));
            }
            set {
                _DObj["Enabled"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "DisabledMessage" setting. Initial value: "EventsManager is disabled!"
        /// </summary>
        public static string DisabledMessage {
            get {
                var defaultValue = "EventsManager is disabled!";
                if ((_DObj.Vals.ContainsKey("DisabledMessage") == false)) {
                    _DObj["DisabledMessage"] = defaultValue;
                }
                return ((string)(_DObj["DisabledMessage"]));
            }
            set {
                _DObj["DisabledMessage"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "DownloadLocation" setting. Initial value: "ftp.vendor.example/lanselm6.exe"
        /// </summary>
        public static string DownloadLocation {
            get {
                var defaultValue = "ftp.vendor.example/lanselm6.exe";
                if ((_DObj.Vals.ContainsKey("DownloadLocation") == false)) {
                    _DObj["DownloadLocation"] = defaultValue;
                }
                return ((string)(_DObj["DownloadLocation"]));
            }
            set {
                _DObj["DownloadLocation"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "CheckForNewerVersion" setting. Initial value: "1"
        /// </summary>
        public static string CheckForNewerVersion {
            get {
                var defaultValue = "1";
                if ((_DObj.Vals.ContainsKey("CheckForNewerVersion") == false)) {
                    _DObj["CheckForNewerVersion"] = defaultValue;
                }
                return ((string)(_DObj["CheckForNewerVersion"]));
            }
            set {
                _DObj["CheckForNewerVersion"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSMonitor {
    
    
    /// <summary>
    /// This class represents the strongly typed object Monitor.
    /// </summary>
    public static class O_Monitor {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.monitor";

        /// <summary>
        /// Gets/sets the value of "ServerPort" setting. Initial value: "7787"
        /// </summary>
        public static string ServerPort {
            get {
                var defaultValue = "7787";
                if ((_DObj.Vals.ContainsKey("MonitorServerPort") == false)) {
                    _DObj["MonitorServerPort"] = defaultValue;
                }
                return ((string)(_DObj["MonitorServerPort"]));
            }
            set {
                _DObj["MonitorServerPort"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "ClientPort" setting. Initial value: "7788"
        /// </summary>
        public static string ClientPort {
            get {
                var defaultValue = "7788";
                if ((_DObj.Vals.ContainsKey("MonitorClientPort") == false)) {
                    _DObj["MonitorClientPort"] = defaultValue;
                }
                return ((string)(_DObj["MonitorClientPort"]));
            }
            set {
                _DObj["MonitorClientPort"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSMaintenance {
    
    
    /// <summary>
    /// This class represents the strongly typed object Maintenance.
    /// </summary>
    public static class O_Maintenance {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.maintenance";

        /// <summary>
        /// Gets/sets the value of "CheckInterval" setting. Initial value: "60"
        /// </summary>
        public static string CheckInterval {
            get {
                var defaultValue = "60";
                if ((_DObj.Vals.ContainsKey("CheckInterval") == false)) {
                    _DObj["CheckInterval"] = defaultValue;
                }
                return ((string)(_DObj["CheckInterval"]));
            }
            set {
                _DObj["CheckInterval"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSEvtExtractor {
    
    
    /// <summary>
    /// This class represents the strongly typed object EvtExtractor.
    /// </summary>
    public static class O_EvtExtractor {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.evtextractor";

        /// <summary>
        /// Gets/sets the value of "LastNEvents" setting. Initial value: "2000"
        /// </summary>
        public static string LastNEvents {
            get {
                var defaultValue = "2000";
                if ((_DObj.Vals.ContainsKey("LastNEvents") == false)) {
                    _DObj["LastNEvents"] = defaultValue;
                }
                return ((string)(_DObj["LastNEvents"]));
            }
            set {
                _DObj["LastNEvents"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSDbMaintenance {
    
    
    /// <summary>
    /// This class represents the strongly typed object DbMaintenance.
    /// </summary>
    public static class O_DbMaintenance {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.dbmaintenance";

        /// <summary>
        /// Gets/sets the value of "UnicodeDatabase" setting. Initial value: "0"
        /// </summary>
        public static string UnicodeDatabase {
            get {
                var defaultValue = "0";
                if ((_DObj.Vals.ContainsKey("UnicodeDatabase") == false)) {
                    _DObj["UnicodeDatabase"] = defaultValue;
                }
                return ((string)(_DObj["UnicodeDatabase"]));
            }
            set {
                _DObj["UnicodeDatabase"] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSAdvancedSettings.NSEventBrowsers {
    
    
    /// <summary>
    /// This class represents the strongly typed object EventBrowsers.
    /// </summary>
    public static class O_EventBrowsers {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Advanced Settings.eventbrowsers";

        /// <summary>
        /// Gets/sets the value of "PageSize" setting. Initial value: "2000"
        /// </summary>
        public static string PageSize {
            get {
                var defaultValue = "2000";
                if ((_DObj.Vals.ContainsKey("PageSize") == false)) {
                    _DObj["PageSize"] = defaultValue;
                }
                return ((string)(_DObj["PageSize"]));
            }
            set {
                _DObj["PageSize"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "DescriptionLocation" setting. Initial value: 1
        /// </summary>
        public static int DescriptionLocation {
            get {
                var defaultValue = 1;
                if ((_DObj.Vals.ContainsKey("DescriptionLocation ") == false)) {
                    _DObj["DescriptionLocation "] = defaultValue;
                }
                return ((int)(_DObj["DescriptionLocation "]));
            }
            set {
                _DObj["DescriptionLocation "] = value;
            }
        }

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSEventSources {
    
    
    /// <summary>
    /// This class represents the strongly typed object EventSources.
    /// </summary>
    public static class O_EventSources {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Event Sources";

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }
}


namespace NSESMSettings.NSEventSources.NSComputerGroups {
    
    
    /// <summary>
    /// This class represents the strongly typed object ComputerGroups.
    /// </summary>
    public static class O_ComputerGroups {
        
        // Represents the Object ID.
        private const string OBJECT_ID = @"ESM Settings.Event Sources.Computer Groups";

        /// <summary>
        /// Gets the underlying DObj object representing this object.
        /// </summary>
        public static renrorel.ESMSettings.Data.DObj _DObj {
            get {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "DefaultGroupId" setting. Initial value: System.Guid.Empty
        /// </summary>
        public static System.Guid DefaultGroupId {
            get {
                var defaultValue = System.Guid.Empty;
                if ((_DObj.Vals.ContainsKey("DefaultGroupId") == false)) {
                    _DObj["DefaultGroupId"] = defaultValue;
                }
                return ((System.Guid)(_DObj["DefaultGroupId"]));
            }
            set {
                _DObj["DefaultGroupId"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "SyncEmailNotification" setting. Initial value: false
        /// </summary>
        public static bool SyncEmailNotification {
            get {
                var defaultValue = false;
                if ((_DObj.Vals.ContainsKey("SyncEmailNotification") == false)) {
                    _DObj["SyncEmailNotification"] = defaultValue;
                }
                return ((bool)(_DObj["SyncEmailNotification"]));
            }
            set {
                _DObj["SyncEmailNotification"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "SyncInterval" setting. Initial value: 30
        /// </summary>
        public static int SyncInterval {
            get {
                var defaultValue = 30;
                if ((_DObj.Vals.ContainsKey("SyncInterval") == false)) {
                    _DObj["SyncInterval"] = defaultValue;
                }
                return ((int)(_DObj["SyncInterval"]));
            }
            set {
                _DObj["SyncInterval"] = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the value of "ExcludedComputers" setting. Initial value: new List<string>()
        /// </summary>
        public static System.Collections.Generic.List<string> ExcludedComputers {
            get {
                var defaultValue = new System.Collections.Generic.List<string>();
                if ((_DObj.Vals.ContainsKey("ExcludedComputers") == false)) {
                    _DObj["ExcludedComputers"] = defaultValue;
                }
                return ((System.Collections.Generic.List<string>)(_DObj["ExcludedComputers"]));
            }
            set {
                _DObj["ExcludedComputers"] = value;
            }
        }
    }
}
#pragma warning restore 1591
