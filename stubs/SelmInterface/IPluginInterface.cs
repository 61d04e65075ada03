// Stand-in for the outside plug-in host's contract (SelmInterface). The host creates a plug-in, calls Initialize with a
// ConfigurationObject in which the plug-in lists the data protocols it handles, hands it data with ProcessData(protocol
// name, input, ...) and ends with UnInitialize.
using System;
using System.Collections.Generic;

namespace SelmInterface
{
    public interface IPluginInterface
    {
        string ImplementorName { get; }

        UInt64 Initialize(Object initializeObject);

        object ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync);

        UInt64 UnInitialize(Object uninitializeObject);
    }

    /// <summary>What the host hands to Initialize: the plug-in adds the names of the data protocols it handles.</summary>
    public class ConfigurationObject
    {
        public ConfigurationObject()
        {
            DataProtocols = new List<string>();
        }

        public List<string> DataProtocols { get; private set; }
    }
}
