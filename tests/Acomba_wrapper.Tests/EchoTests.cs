using System.Reflection;
using Acomba_wrapper;
using Xunit;

// Every test works on the one company that the stand-in keeps in memory: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EchoTests
{
    [Fact]
    public void EchoAnswersItsTextAfterLoginAndLogoutWithTheVersionHeader()
    {
        AcombaWebService service = new AcombaWebService();

        Assert.Equal("bonjour", service.echo("bonjour"));
        Assert.Equal(typeof(AcombaWebService).Assembly.GetName().Version.ToString(), service.acombaSoapHeader.version);
        Assert.Null(Global.acomba);
    }
}
