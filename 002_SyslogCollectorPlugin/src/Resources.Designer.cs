namespace SyslogCollectorPlugin {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SyslogCollectorPlugin.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The syslog server receives more messages than it can process; messages are being discarded..
        /// </summary>
        internal static string ID_SYSLOG_ERROR_OVERLOAD {
            get {
                return ResourceManager.GetString("ID_SYSLOG_ERROR_OVERLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} syslog messages processed..
        /// </summary>
        internal static string ID_SYSLOG_MESSAGES_PROCESSED {
            get {
                return ResourceManager.GetString("ID_SYSLOG_MESSAGES_PROCESSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Syslog server started..
        /// </summary>
        internal static string ID_SYSLOG_START_SERVER {
            get {
                return ResourceManager.GetString("ID_SYSLOG_START_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Syslog server stopped..
        /// </summary>
        internal static string ID_SYSLOG_STOP_SERVER {
            get {
                return ResourceManager.GetString("ID_SYSLOG_STOP_SERVER", resourceCulture);
            }
        }
    }
}
