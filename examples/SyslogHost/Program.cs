using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using NSESMSettings.NSAdvancedSettings.NSSyslogSettings;
using renrorel.ComputersSettings;
using SelmInterface;

namespace SyslogHost
{
    /// <summary>
    /// A plug-in host in short: loads the syslog collector plug-in from its file, initializes it, starts the syslog
    /// server, waits the given seconds and stops it. Usage: SyslogHost.exe [seconds] [udpPort tcpPort]; the ports, when
    /// given, are first stored in the syslog settings, and this machine (127.0.0.1) becomes a syslog source parsed with
    /// the "syslog" schema (number 1 in Data\toolcfg_syslogSchemas.xml).
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 30;
            if (args.Length > 2)
            {
                O_SyslogSettings.Port = args[1];
                O_SyslogSettings.Enabled = "1";
                O_SyslogSettings.TCPPort = int.Parse(args[2]);
                O_SyslogSettings.TCPEnabled = true;

                ComputersManager computers = new ComputersManager();
                if (computers.GetComputerByName("127.0.0.1") == null)
                {
                    ComputerGroupInfo group = new ComputerGroupInfo { Name = "Syslog sources", Enabled = true, SyslogProcessEvents = true, SyslogParseSchema = 1 };
                    computers.AddGroup(group);
                    computers.AddComputer(new ComputerInfo { Name = "127.0.0.1", GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
                }
            }

            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyslogCollectorPlugin.dll"));
            Type type = assembly.GetTypes().First(t => typeof(IPluginInterface).IsAssignableFrom(t) && !t.IsAbstract);
            IPluginInterface plugin = (IPluginInterface)Activator.CreateInstance(type);

            ConfigurationObject config = new ConfigurationObject();
            plugin.Initialize(config);
            Console.WriteLine("{0}: {1}", plugin.ImplementorName, string.Join(", ", config.DataProtocols));

            plugin.ProcessData("SyslogStartServer", null, false, "SyslogHost", true);
            Console.WriteLine("Syslog server on UDP {0} and TCP {1} for {2} s.", O_SyslogSettings.Port, O_SyslogSettings.TCPPort, seconds);
            Thread.Sleep(seconds * 1000);

            plugin.ProcessData("SyslogStopServer", null, false, "SyslogHost", true);
            plugin.UnInitialize(null);
            Console.WriteLine("Syslog server stopped.");
            return 0;
        }
    }
}
