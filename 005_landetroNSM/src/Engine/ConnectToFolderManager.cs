/*
 * Connections to a computer's shared folders (its admin shares such as \\host\C$) with the
 * computer's credentials, so that the checks can reach its files and services (Windows networking,
 * mpr.dll).
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace landetro.NSM.Engine
{
    static class NetworkConnection
    {
        const int RESOURCETYPE_DISK = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string userName, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetCancelConnection2(string name, int flags, bool force);

        public static void Connect(string folder, string userName, string password)
        {
            var resource = new NETRESOURCE { dwType = RESOURCETYPE_DISK, lpRemoteName = folder };
            int error = WNetAddConnection2(resource, string.IsNullOrEmpty(password) ? null : password,
                string.IsNullOrWhiteSpace(userName) ? null : userName, 0);
            if (error != 0)
                throw new Win32Exception(error);
        }

        public static void Disconnect(string folder)
        {
            int error = WNetCancelConnection2(folder, 0, true);
            if (error != 0)
                throw new Win32Exception(error);
        }
    }

    /// <summary>
    /// One connection, closed by DisconectFromFolder or at the latest by Dispose.
    /// </summary>
    public class ConnectToFolderManager2 : IDisposable
    {
        string _folder;

        public void ConnectToFolder(string folder, string userName, string password)
        {
            NetworkConnection.Connect(folder, userName, password);
            _folder = folder;
        }

        public void DisconectFromFolder()
        {
            if (_folder == null)
                return;
            string folder = _folder;
            _folder = null;
            NetworkConnection.Disconnect(folder);
        }

        public void Dispose()
        {
            try
            {
                DisconectFromFolder();
            }
            catch (Exception ex)
            {
                NSMLog.LogException(ex);
            }
        }
    }

    /// <summary>
    /// The connections of the process by folder name.
    /// </summary>
    public class ConnectToFolderManager_obsolete
    {
        public static readonly ConnectToFolderManager_obsolete Instance = new ConnectToFolderManager_obsolete();

        ConnectToFolderManager_obsolete()
        {
        }

        public void ConnectToFolder(string folder, string userName, string password)
        {
            NetworkConnection.Connect(folder, userName, password);
        }

        public void DisconectFromFolder(string folder)
        {
            NetworkConnection.Disconnect(folder);
        }
    }
}
