/*
 * Browses the network for domains and for the computers of a domain. On Windows it asks the
 * browser service through NetServerEnum. Where that service does not exist (Mono on Linux) the
 * only domain known is this machine's own, holding this machine. Names already in the lists are
 * kept as they are, with their Selected flags, and only new names are added.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CommonUtils.Computers
{
    public static class EnumerateComputers
    {
        /// <summary>
        /// The roles a browsed computer announces (the SV_TYPE_* flags of the browser service).
        /// </summary>
        [Flags]
        public enum ServerType : uint
        {
            None = 0,
            Workstation = 0x00000001,
            Server = 0x00000002,
            SqlServer = 0x00000004,
            DomainController = 0x00000008,
            BackupDomainController = 0x00000010,
            TimeSource = 0x00000020,
            DomainMember = 0x00000100,
            PrintQueueServer = 0x00000200,
            DialInServer = 0x00000400,
            NT = 0x00001000,
            ServerNT = 0x00008000,
            MasterBrowser = 0x00040000,
            TerminalServer = 0x02000000,
            DomainEnum = 0x80000000
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVER_INFO_101
        {
            public int sv101_platform_id;
            public string sv101_name;
            public int sv101_version_major;
            public int sv101_version_minor;
            public uint sv101_type;
            public string sv101_comment;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetServerEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen,
            out int entriesRead, out int totalEntries, uint serverType, string domain, IntPtr resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public static void RetrieveDomains(List<Domain> domains)
        {
            List<SERVER_INFO_101> found = IsWindows
                ? Browse((uint)ServerType.DomainEnum, null)
                : new List<SERVER_INFO_101> { new SERVER_INFO_101 { sv101_name = Environment.UserDomainName } };

            foreach (SERVER_INFO_101 info in found)
            {
                if (!domains.Exists(d => string.Compare(d.Name, info.sv101_name, true) == 0))
                    domains.Add(new Domain { Name = info.sv101_name });
            }
        }

        public static void RetrieveComputers(Domain domain)
        {
            List<SERVER_INFO_101> found;
            if (IsWindows)
                found = Browse((uint)(ServerType.Workstation | ServerType.Server), domain.Name);
            else if (string.Compare(domain.Name, Environment.UserDomainName, true) == 0)
                found = new List<SERVER_INFO_101> { new SERVER_INFO_101 { sv101_name = Environment.MachineName,
                    sv101_version_major = Environment.OSVersion.Version.Major, sv101_version_minor = Environment.OSVersion.Version.Minor,
                    sv101_type = (uint)ServerType.Workstation } };
            else
                found = new List<SERVER_INFO_101>();

            foreach (SERVER_INFO_101 info in found)
            {
                if (domain.Computers.Exists(c => string.Compare(c.Name, info.sv101_name, true) == 0))
                    continue;

                domain.Computers.Add(new Computer
                {
                    Name = info.sv101_name,
                    OsVersion = info.sv101_version_major + "." + info.sv101_version_minor,
                    ServerType = (ServerType)info.sv101_type
                });
            }
        }

        /// <summary>
        /// The entries of the given types that the browser service knows; none when it fails.
        /// </summary>
        private static List<SERVER_INFO_101> Browse(uint types, string domain)
        {
            List<SERVER_INFO_101> result = new List<SERVER_INFO_101>();
            IntPtr buffer = IntPtr.Zero;
            int read, total;

            int status = NetServerEnum(null, 101, out buffer, -1, out read, out total, types, domain, IntPtr.Zero);
            try
            {
                if (status != 0)
                {
                    LANDETROLog.LogError("NetServerEnum failed with error {0}", status);
                    return result;
                }

                int size = Marshal.SizeOf(typeof(SERVER_INFO_101));
                for (int i = 0; i < read; i++)
                    result.Add((SERVER_INFO_101)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_101)));
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    NetApiBufferFree(buffer);
            }
            return result;
        }
    }
}
