// A plain stand-in for a SharePoint farm's object model, a host that can't run here. One farm a
// process, which starts with one virtual server on port 80, as a fresh install has.
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public enum SPPrefixType
    {
        Exclusion
    }
}

namespace Microsoft.SharePoint.WebControls
{
    // Nothing from this namespace is used; the type only lets it be imported.
    internal class Placeholder
    {
    }
}

namespace Microsoft.SharePoint.Administration
{
    public class SPGlobalAdmin
    {
        static readonly List<SPVirtualServer> Farm = new List<SPVirtualServer> { new SPVirtualServer(80) };

        public List<SPVirtualServer> VirtualServers => Farm;
    }

    public class SPVirtualServer
    {
        public SPVirtualServer(int port)
        {
            Port = port;
        }

        public int Port { get; }

        public SPVirtualServerConfig Config { get; } = new SPVirtualServerConfig();
    }

    public class SPVirtualServerConfig
    {
        public SPPrefixCollection Prefixes { get; } = new SPPrefixCollection();
    }

    // Each prefix with its type; Add throws ArgumentException for a prefix already held.
    public class SPPrefixCollection : Dictionary<string, SPPrefixType>
    {
    }
}
