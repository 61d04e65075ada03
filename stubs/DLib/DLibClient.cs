// Stand-in for the outside events database library's client (DLibConnector.DLibClient). The stand-in's databases are files
// of this machine, so the server the client talks to is this machine.
using System;

namespace DLibConnector
{
    public static class DLibClient
    {
        public static string ServerHost
        {
            get { return Environment.MachineName; }
        }
    }
}
