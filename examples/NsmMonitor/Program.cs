using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DLib.v2;
using DLibCommon.Row;
using landetro.NSM;
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using monitorop;
using renrorel;
using renrorel.ComputersSettings;

namespace NsmMonitor
{
    /// <summary>
    /// The monitoring service in short: starts the check scheduler on the check tree of the Data folder, prints what
    /// ApplicationServices reports, stops after the given seconds and prints what the checks published: their events
    /// rows, the monitor notifications of the day and the dashboard counts. Usage: NsmMonitor.exe [seconds] [sshUser
    /// sshPassword]. The checks run on the computer 127.0.0.1 of the settings store (added when missing; the SSH login,
    /// when given, becomes its user name and password). A Data folder without a check tree file gets this one: TCP/IP on
    /// sshd's port 22 (open) and on port 1 (closed), and the free space of this machine's disk over SSH.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 40;
            ComputerInfo computer = Computer(args.Length > 2 ? args[1] : null, args.Length > 2 ? args[2] : null);
            if (!File.Exists(Path.Combine(PropertiesRoot.DATA_PATH, "GFINSM_Checks_Properties.xml")))
                ExampleTree(computer.Id).Save();

            ApplicationServices.Instance.NewMessage += (sender, e) => Console.WriteLine(e.Message);
            CheckScheduler.Instance.Start();
            Console.WriteLine("Checks of {0} run for {1} s.", PropertiesRoot.DATA_PATH, seconds);
            Thread.Sleep(seconds * 1000);
            CheckScheduler.Instance.Stop();

            PrintResults(PropertiesRoot.ServiceInstance);
            return 0;
        }

        static ComputerInfo Computer(string user, string password)
        {
            ComputersManager computers = new ComputersManager();
            ComputerInfo computer = computers.GetComputerByName("127.0.0.1");
            if (computer == null)
            {
                ComputerGroupInfo group = new ComputerGroupInfo { Name = "Monitored computers", Enabled = true };
                computers.AddGroup(group);
                computer = new ComputerInfo { Name = "127.0.0.1", GroupId = group.Id, Enabled = true };
                computers.AddComputer(computer);
            }
            if (user != null)
            {
                computer.InheritCredentials = false;
                computer.UserName = user;
                computer.Password = password;
                computers.UpdateComputer(computer);
            }
            return computer;
        }

        static PropertiesRoot ExampleTree(Guid computerId)
        {
            FolderAllProperties folder = new FolderAllProperties();
            folder.GeneralPropeties.Name = "This machine";
            folder.TargetComputers.InheritFromParent = false;
            folder.TargetComputers.SelectedList.Add(computerId);
            folder.ScheduleScaning.InheritFromParent = false;

            TCPIP_AllProperties open = new TCPIP_AllProperties();
            open.GeneralPropeties.Name = "SSH port open";
            open.CustomProperties.Port = 22;
            folder.AddChildren(open);

            TCPIP_AllProperties closed = new TCPIP_AllProperties();
            closed.GeneralPropeties.Name = "Port 1 open";
            closed.CustomProperties.Port = 1;
            folder.AddChildren(closed);

            LinuxDiskSpace_AllProperties disk = new LinuxDiskSpace_AllProperties();
            disk.GeneralPropeties.Name = "Disk has 1 MB free";
            string device = File.ReadAllLines("/proc/mounts").Select(l => l.Split(' ')[0]).FirstOrDefault(d => d.StartsWith("/dev/"));
            if (device != null)
                disk.CustomProperties.Disk = device.Substring("/dev/".Length);
            disk.CustomProperties.Value = 1;
            folder.AddChildren(disk);

            PropertiesRoot root = new PropertiesRoot();
            root.AddChildren(folder);
            return root;
        }

        static void PrintResults(PropertiesRoot tree)
        {
            Guid[] checks = tree.GetCheckPropertiesList();
            DTable events = DLibAPI.GetMainDBase().GetTable(DRowWriter.MONITORING_TABLE_NAME);
            Console.WriteLine("Events rows (date, check name, status, message):");
            foreach (Guid id in checks)
            {
                foreach (DRow row in events.Select("[check id] = @id", new Dictionary<string, object> { { "id", id.ToString() } }))
                {
                    byte[] message = (byte[])row.GetValue("check message") ?? new byte[0];
                    Console.WriteLine("  {0} | {1} | {2} | {3}", row.GetValue("date"), row.GetValue("check name"),
                        ((byte[])row.GetValue("check status"))[0] == 1 ? "passed" : "failed",
                        Encoding.UTF8.GetString(message).Trim().Replace(Environment.NewLine, " / "));
                }
            }

            Console.WriteLine("Monitor notifications of today:");
            foreach (MonitorData.Message message in new XMLStatisticsWriter(false).GetMessagesByDate(DateTime.Now)
                .Where(m => m.Source == MonitorData.MessageSource.NSM_CHECKS))
                Console.WriteLine("  {0:T} {1} {2}: {3}", message.TimeStamp, message.Type, message.Machine, message.MessageText);

            Console.WriteLine("Dashboard counts (check, computer, day and hour, succeeded, failed):");
            DataTable cache = new DataTable();
            using (SqlCeConnection connection = new SqlCeConnection(Config.DashboardCacheNSMConnectionString))
            {
                connection.Open();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter("select * from cache_nsm", connection))
                    adapter.Fill(cache);
            }
            foreach (DataRow row in cache.Rows.Cast<DataRow>().Where(r => checks.Contains((Guid)r["CheckId"])))
                Console.WriteLine("  {0} | {1} | {2:d} {3:HH}h | {4} | {5}", row["CheckName"], row["ComputerName"], row["Event_Date"],
                    row["Event_Time"], row["SucceedCount"], row["FailedCount"]);
        }
    }
}
