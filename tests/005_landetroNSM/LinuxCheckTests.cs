using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using landetro.NSM;
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>
    /// The 11 Linux kinds (SSH engine), each in test mode over SSH to the sshd on 127.0.0.1 that .ci/run starts: the
    /// environment names its test user (NSM_SSH_USER) and that user's private key file (NSM_SSH_KEY, ed25519).
    /// </summary>
    public class LinuxCheckTests
    {
        static T OverSsh<T>(T check) where T : CustomCheckPropeties
        {
            string user = Environment.GetEnvironmentVariable("NSM_SSH_USER");
            string key = Environment.GetEnvironmentVariable("NSM_SSH_KEY");
            Assert.False(string.IsNullOrEmpty(user) || !File.Exists(key),
                "NSM_SSH_USER and NSM_SSH_KEY must name the test user of the sshd on 127.0.0.1 and its private key file");
            check.IsPrivaterKeyTest = true;
            check.PrivateKeyHost = "127.0.0.1";
            check.PrivateKeyUserName = user;
            check.PrivateKey = key;
            return check;
        }

        static string Local(string command, string arguments)
        {
            var start = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
                return process.StandardOutput.ReadToEnd();
        }

        [Fact]
        public void GenericScriptRunsWithItsParametersAndPassesOnExitCodeZero()
        {
            string script = Path.GetTempFileName();
            try
            {
                File.WriteAllText(script, "echo \"first: $1, second: $2\"\nexit 0\n");
                var check = OverSsh(new GenericSSHScript_AllProperties().CustomProperties);
                check.ScriptFile = script;
                check.Parameters = "alpha beta";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.EndsWith("first: alpha, second: beta", outcome.Message);
            }
            finally
            {
                File.Delete(script);
            }
        }

        [Fact]
        public void FileExistenceCheckLooksForTheTextInTheFile()
        {
            var check = OverSsh(new LinuxFileExistence_AllProperties().CustomProperties);
            check.FileName = "/etc/passwd";
            check.MustContainsString = true;
            check.StringInFile = "root:";
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.EndsWith("File /etc/passwd contains [root:]", outcome.Message);

            // text in any case, in a file whose path has a space; a file that is not there fails
            string file = Path.Combine(Path.GetTempPath(), "nsm check " + Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "Backup Finished\n");
            try
            {
                check.FileName = file;
                check.StringInFile = "Backup FINISHED";
                TestOutcome mixed = TestOutcome.Of(check);
                Assert.True(mixed.Succeeded, mixed.Message);
            }
            finally
            {
                File.Delete(file);
            }
            TestOutcome absent = TestOutcome.Of(check);
            Assert.False(absent.Succeeded, absent.Message);
            Assert.EndsWith(file + " file does not exist", absent.Message);
        }

        [Fact]
        public void CpuUsageCheckComparesTheLoadWithTheMaximum()
        {
            var check = OverSsh(new LinuxCPUUsage_AllProperties().CustomProperties);
            check.MaxUsage = 100;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.Contains("CPU usage currently is [", outcome.Message);

            // every core kept busy while the check runs
            var stop = new CancellationTokenSource();
            for (int i = 0; i < Environment.ProcessorCount; i++)
                new Thread(() => { while (!stop.IsCancellationRequested) { } }).Start();
            try
            {
                check.MaxUsage = 1;
                TestOutcome busy = TestOutcome.Of(check);
                Assert.False(busy.Succeeded, busy.Message);
            }
            finally
            {
                stop.Cancel();
            }
        }

        [Fact]
        public void DirectorySizeCheckComparesTheUsedKilobytesWithTheLimit()
        {
            var check = OverSsh(new LinuxDirectorySize_AllProperties().CustomProperties);
            check.FolderName = "/etc";
            check.UMType = UMTypes.GB;
            check.SizeValue = 1;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.Contains("limit=[1048576 KB]", outcome.Message);

            check.UMType = UMTypes.KB;
            Assert.False(TestOutcome.Of(check).Succeeded);
        }

        [Fact]
        public void FileSizeCheckComparesTheFileInKilobytesWithTheLimit()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, new byte[1312]);
                var check = OverSsh(new LinuxFileSize_AllProperties().CustomProperties);
                check.FileName = file;
                check.UMType = UMTypes.KB;
                check.SizeValue = 2;
                TestOutcome below = TestOutcome.Of(check);
                Assert.True(below.Succeeded, below.Message);
                Assert.Contains("File size=[1 KB], limit=[2 KB]", below.Message);

                check.SizeValue = 1;
                Assert.False(TestOutcome.Of(check).Succeeded);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PrinterAvailabilityCheckReadsTheCupsPrinters()
        {
            // the check reads CUPS's printers file over SFTP; the tests run as root on the sshd's machine, where CUPS is not
            const string printers = "/etc/cups/printers.conf";
            Assert.False(File.Exists(printers), printers + " exists here");
            Directory.CreateDirectory("/etc/cups");
            File.WriteAllText(printers, "<DefaultPrinter Office>\nState Idle\n</DefaultPrinter>\n");
            try
            {
                var check = OverSsh(new LinuxPrinterAvailability_AllProperties().CustomProperties);
                check.PrinterName = "Office";
                TestOutcome found = TestOutcome.Of(check);
                Assert.True(found.Succeeded, found.Message);
                Assert.StartsWith("Printer Office found.", found.Message);

                check.PrinterName = "Lab";
                TestOutcome missing = TestOutcome.Of(check);
                Assert.False(missing.Succeeded);
                Assert.StartsWith("Printer Lab not found.", missing.Message);
            }
            finally
            {
                File.Delete(printers);
            }
        }

        [Fact]
        public void ProcessRunningCheckFindsTheSshDaemon()
        {
            var check = OverSsh(new LinuxProcessRunning_AllProperties().CustomProperties);
            check.ProcessName = "sshd";
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.EndsWith("Process 'sshd' is running", outcome.Message);
        }

        [Fact]
        public void UserAndGroupCheckNamesTheMembersWhosePrimaryGroupIsAnother()
        {
            var check = OverSsh(new LinuxUserAndGroupMembership_AllProperties().CustomProperties);
            check.Group = "root";
            check.AllowedMembers = "root, nobody";
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.False(outcome.Succeeded);
            Assert.Equal("User(s) not found or not in group: nobody", outcome.Message);

            // a member listed in the group file, whose primary group is another, is in the group
            string user = Environment.GetEnvironmentVariable("NSM_SSH_USER");
            Assert.DoesNotContain("users", Local("id", "-Gn " + user).Split());
            Local("gpasswd", "-a " + user + " users");
            try
            {
                check.Group = "users";
                check.AllowedMembers = user;
                TestOutcome member = TestOutcome.Of(check);
                Assert.True(member.Succeeded, member.Message);
            }
            finally
            {
                Local("gpasswd", "-d " + user + " users");
            }
        }

        [Fact]
        public void DiskPartitionCheckFindsThePartition()
        {
            string partition = File.ReadAllLines("/proc/partitions").Skip(2).First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[3];
            var check = OverSsh(new LinuxDiskPartition_AllProperties().CustomProperties);
            check.PartitionName = partition;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.Equal("Partiton found: " + partition, outcome.Message);
        }

        [Fact]
        public void DiskSpaceCheckComparesTheFreeSpaceOfTheDisk()
        {
            string line = Local("df", "-T").Split('\n').FirstOrDefault(l => l.StartsWith("/dev/"));
            Assert.True(line != null, "df -T shows no /dev/ disk here");
            string disk = line.Split(' ')[0].Substring("/dev/".Length);
            var check = OverSsh(new LinuxDiskSpace_AllProperties().CustomProperties);
            check.Disk = disk;
            check.CheckType = DiskSpace_CheckTypes.HasAtLeast;
            check.Value = 1;
            check.UMType = UMTypes.KB;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
            Assert.StartsWith("Disk " + disk + " :Size: ", outcome.Message);

            check.Disk = "nsm-no-such-disk";
            Assert.Equal("Partition /dev/nsm-no-such-disk does not exist", TestOutcome.Of(check).Message);
        }

        [Fact]
        public void DaemonCheckTellsARunningDaemonFromAStoppedOne()
        {
            var check = OverSsh(new LinuxDaemonCheck_AllProperties().CustomProperties);
            check.DaemonName = "ssh";
            check.Status = DaemonStatusTypes.IsRunning;
            TestOutcome running = TestOutcome.Of(check);
            Assert.True(running.Succeeded, running.Message);

            // dnsmasq is installed, and not started as a service
            check.DaemonName = "dnsmasq";
            TestOutcome stopped = TestOutcome.Of(check);
            Assert.False(stopped.Succeeded, stopped.Message);
            Assert.Contains("not running", stopped.Message);
        }
    }
}
