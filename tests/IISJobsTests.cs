using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.BusinessPortal;
using Xunit;

// The tests share the working directory's metabase and logs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IISJobsTests
{
    public IISJobsTests()
    {
        File.WriteAllText("MetaBase.xml", @"<configuration><MBProperty>
<IIsWebVirtualDir Location=""/LM/W3SVC/1/ROOT/BP"" AppRoot=""/LM/W3SVC/1/ROOT/BP"" AppIsolated=""2"" Path=""C:\BP"" />
<IIsWebVirtualDir Location=""/LM/W3SVC/1/ROOT/Other"" AppRoot=""/LM/W3SVC/1/ROOT/Other"" AppIsolated=""2"" />
</MBProperty></configuration>");
    }

    static XElement Key(string vdir) =>
        XDocument.Load("MetaBase.xml").Descendants().Single(e => (string)e.Attribute("Location") == "/LM/W3SVC/1/ROOT/" + vdir);

    static void AssertOnlyBPUnregistered()
    {
        Assert.Null(Key("BP").Attribute("AppRoot"));
        Assert.Null(Key("BP").Attribute("AppIsolated"));
        Assert.Equal(@"C:\BP", (string)Key("BP").Attribute("Path"));
        Assert.NotNull(Key("Other").Attribute("AppRoot"));
    }

    [Theory]
    [InlineData("SPConfig", @"C:\BPLiteInstallLog.txt", "Configuring Virtual Directory...site and port are; BP /LM/W3SVC/1")]
    [InlineData("ConsoleApplication1", @"C:\BPLiteInstallLog3.txt", "Removing application...args are; BP /LM/W3SVC/1")]
    public void ProgramRemovesRegistration(string program, string log, string line)
    {
        File.Delete(log);
        Assembly.Load(program).EntryPoint.Invoke(null, new object[] { new[] { "/site=BP", "/port=/LM/W3SVC/1" } });
        AssertOnlyBPUnregistered();
        Assert.Equal(line, File.ReadAllText(log).Trim());
    }

    [Theory]
    [InlineData("SPConfig", @"C:\BPLiteInstallLog.txt", "Configuring Virtual Directory...site and port are; Gone /LM/W3SVC/1")]
    [InlineData("ConsoleApplication1", @"C:\BPLiteInstallLog3.txt", "Removing application...args are; Gone /LM/W3SVC/1")]
    public void ProgramKeepsLogWhenDirectoryIsMissing(string program, string log, string line)
    {
        File.Delete(log);
        Assert.Throws<TargetInvocationException>(() => Assembly.Load(program).EntryPoint.Invoke(null, new object[] { new[] { "/site=Gone", "/port=/LM/W3SVC/1" } }));
        Assert.Equal(line, File.ReadAllText(log).Trim());
    }

    [Fact]
    public void InstallSetsAuthenticationThenRemovesRegistration()
    {
        new IISInterface(1, 0, 7).Install("BP", "/LM/W3SVC/1");
        AssertOnlyBPUnregistered();
        Assert.Equal("true", (string)Key("BP").Attribute("AuthAnonymous"));
        Assert.Equal("false", (string)Key("BP").Attribute("AuthBasic"));
        Assert.Equal("true", (string)Key("BP").Attribute("AuthNTLM"));
        Assert.Contains("Name is BP", File.ReadAllText(@"C:\BPLiteInstallLog.txt"));
    }

    [Fact]
    public void RemoveAppRemovesRegistrationAlone()
    {
        new IISInterface(1, 1, 1).RemoveApp("BP", "/LM/W3SVC/1");
        AssertOnlyBPUnregistered();
        Assert.Null(Key("BP").Attribute("AuthBasic"));
        Assert.Contains("Name is BP", File.ReadAllText(@"C:\BPLiteInstallLog2.txt"));
    }

    [Fact]
    public void InstallOnMissingDirectoryThrows()
    {
        Exception e = Assert.Throws<Exception>(() => new IISInterface(1, 1, 1).Install("Gone", "/LM/W3SVC/1"));
        Assert.StartsWith("Unable to set authentication methods for directory Gone  Error is: ", e.Message);
    }
}
