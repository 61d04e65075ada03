/*
 * Acts as a host plug-in that registers two protocol names with the host and runs a syslog
 * collector in response to them. Initialize adds the names, and ProcessData later matches the
 * incoming protocol string against the same names. A start request reloads syslog settings into
 * the fields and, if UDP or TCP is enabled, starts the shared collector engine listening on the
 * configured ports. A stop request posts a shutdown notice and stops that same engine. Both
 * requests return 0 on success; any other outcome returns a nonzero sentinel.
 */
using System;

using NSESMSettings;
using NSAdvancedSettings = NSESMSettings.NSAdvancedSettings;
using SelmInterface;
using SyslogDataProtocols;
using CollectorEngine;

using monitorop;

namespace SyslogCollectorPlugin
{
    public class SyslogCollectorPlugin : IPluginInterface
    {
        #region Fields

        private int m_udpPort;
        private int m_tcpPort;
        private bool m_udpEnabled;
        private bool m_tcpEnabled;
        private int m_sleepTime;
        private int m_timeOut;
        private int m_eventsToProcess;
        private int m_overloadWarning;
        /// <summary>
        /// Created once with the plug-in and shared by the start and stop branches; its IsListening
        /// state decides whether a startup notice is posted.
        /// </summary>
        private CollectorEngine.CollectorEngine m_collectorEngine = new CollectorEngine.CollectorEngine();

        #endregion

        #region Constructor

        public SyslogCollectorPlugin()
        {

        }

        #endregion

        #region IPluginInterface

        public object ProcessData(string dataProtocol,
                                              object inputObject,
                                              bool expectResults,
                                              string senderName,
                                              bool sync)
        {
            // UInt32.MaxValue widened to UInt64, which is 4294967295. It is returned unchanged
            // when the protocol matches neither name or when an exception is caught.
            UInt64 retCode = UInt32.MaxValue;

            try
            {
                LANDETROLog.LogInfo("Syslog process data.");

                // Matches on the simple type name, the same string Initialize registered.
                if (dataProtocol == typeof(SyslogStartServer).Name)
                {
                    LANDETROLog.LogInfo("Executing start server.");
                    // Settings are reread on every start. A non-numeric value makes int.Parse
                    // throw, which is caught below and leaves retCode at the sentinel.
                    LoadSettings();
                    
                    // When both transports are disabled, nothing is started, yet retCode still
                    // becomes 0.
                    bool collectorEnabled = TcpEnabled || UdpEnabled;

                    LANDETROLog.LogInfo("Syslog configuration loaded.");

                    if (collectorEnabled)
                    {
                        LANDETROLog.LogInfo("Starting syslog server.");

                        // Posting the startup notice only when idle means a repeated start adds no
                        // duplicate notice, but StartListening is still called each time.
                        if (!m_collectorEngine.IsListening)
                        {
                            SendStartupMessage();
                        }

                        LANDETROLog.LogInfo("Initializing and starting server");

                        m_collectorEngine.StartListening(UdpEnabled, UdpPort, TcpEnabled, TcpPort);
                    }

                    retCode = 0;
                }

                if (dataProtocol == typeof(SyslogStopServer).Name)
                {
                    LANDETROLog.LogInfo("Executing stop server.");
                    // The notice is posted before stopping and whether or not the engine was
                    // listening.
                    SendShutdownMessage();
                    m_collectorEngine.StopListening();

                    retCode = 0;
                }
            }
            catch(Exception exp)
            {
                LANDETROLog.LogInfo("Unexpected exception on syslog process data: {0}", exp.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Builds an informational collector notification with "N/A" job and machine, log name
        /// "Syslog" and local time, and hands it to MonitorDataManager.
        /// </summary>
        private static void SendShutdownMessage()
        {
            MonitorData.Message message = new MonitorData.Message();

            message.JobId = "N/A";
            message.LogName = "Syslog";
            message.Machine = "N/A";
            message.MessageText = Resources.ID_SYSLOG_STOP_SERVER;
            message.Source = MonitorData.MessageSource.Collectors;
            message.TimeStamp = DateTime.Now;
            message.Type = MonitorData.MessageType.Informational;
            MonitorDataManager.AddNotificationObject(message);
        }

        private static void SendStartupMessage()
        {
            MonitorData.Message message = new MonitorData.Message();

            message.JobId = "N/A";
            message.LogName = "Syslog";
            message.Machine = "N/A";
            message.MessageText = Resources.ID_SYSLOG_START_SERVER;
            message.Source = MonitorData.MessageSource.Collectors;
            message.TimeStamp = DateTime.Now;
            message.Type = MonitorData.MessageType.Informational;
            MonitorDataManager.AddNotificationObject(message);
        }

        /// <summary>
        /// TCP values arrive already typed, while the UDP values and the tuning values arrive as
        /// strings. UDP counts as enabled only when its setting equals "1". The four tuning values
        /// are stored here but are not passed to StartListening.
        /// </summary>
        private void LoadSettings()
        {
            TcpPort = NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPPort;
            TcpEnabled = NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled;
            UdpPort = int.Parse(NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port);
            UdpEnabled = NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled == "1";
            EventsToProcess = int.Parse(NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.EventsToProcess);
            TimeOut = int.Parse(NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TimeOut);
            SleepTime = int.Parse(NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TimeToSleep);
            OverloadWarning = int.Parse(NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.OverloadWarning);
        }

        /// <summary>
        /// The cast throws if initializeObject is not a ConfigurationObject, and this method does
        /// not catch it.
        /// </summary>
        public UInt64 Initialize(Object initializeObject)
        {
            LANDETROLog.LogInfo("Initializing syslog plugin.");

            ConfigurationObject configObject = (ConfigurationObject)initializeObject;
            configObject.DataProtocols.Add(typeof(SyslogStartServer).Name);
            configObject.DataProtocols.Add(typeof(SyslogStopServer).Name);

            return 0;
        }

        public string ImplementorName
        {
            get { return "Syslog collector plug-in"; }
        }

        /// <summary>
        /// Returns 0 without touching the collector engine.
        /// </summary>
        public UInt64 UnInitialize(Object uninitializeObject)
        {
            return 0;
        }

        #endregion
        
        #region Property Accessors

        public int UdpPort
        {
            get { return m_udpPort; }
            set { m_udpPort = value; }
        }
        
        public int TcpPort
        {
            get { return m_tcpPort; }
            set { m_tcpPort = value; }
        }

        public bool UdpEnabled
        {
            get { return m_udpEnabled; }
            set { m_udpEnabled = value; }
        }

        public bool TcpEnabled
        {
            get { return m_tcpEnabled; }
            set { m_tcpEnabled = value; }
        }

        public int SleepTime
        {
            get { return m_sleepTime; }
            set { m_sleepTime = value; }
        }

        public int TimeOut
        {
            get { return m_timeOut; }
            set { m_timeOut = value; }
        }

        public int EventsToProcess
        {
            get { return m_eventsToProcess; }
            set { m_eventsToProcess = value; }
        }

        public int OverloadWarning
        {
            get { return m_overloadWarning; }
            set { m_overloadWarning = value; }
        }
        #endregion
    }
}
