using System.IO;
using Xunit;
using static Play;

public class HostTests
{
    [Fact]
    public void UnknownCommandsAndBadValuesAreSaidAndSkipped()
    {
        StringWriter output = new StringWriter();
        Host host = Start("Level 1 PC", output);
        host.Run("jump");
        host.Run("key Z");
        host.Run("wait soon");
        host.Run("touch lake");
        Assert.Contains("unknown command: jump\nbad value: key Z\nbad value: wait soon\nbad value: touch lake\n", output.ToString().Replace("\r", ""));
        Assert.Equal("Level 1 PC", Scene);
    }
}
