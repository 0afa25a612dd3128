using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using WSSExclude;
using Xunit;

public class WSSAdminTests
{
    [Fact]
    public void ExcludeAliasAddsExclusionOnce()
    {
        Assert.Equal("Success", WSSAdmin.ExcludeAlias("BP"));
        SPVirtualServer server = new SPGlobalAdmin().VirtualServers.First(s => s.Port == 80);
        Assert.Equal(SPPrefixType.Exclusion, server.Config.Prefixes["BP"]);
        Assert.Equal("That Alias has already been excluded", WSSAdmin.ExcludeAlias("BP"));
    }

    [Fact]
    public void ExcludeAliasTakesFirstServerOnPort80Only()
    {
        List<SPVirtualServer> servers = new SPGlobalAdmin().VirtualServers;
        servers.Clear();
        servers.AddRange(new[] { new SPVirtualServer(8080), new SPVirtualServer(80), new SPVirtualServer(80) });
        Assert.Equal("Success", WSSAdmin.ExcludeAlias("Sites"));
        Assert.Equal(new[] { 0, 1, 0 }, servers.Select(s => s.Config.Prefixes.Count));
    }
}
