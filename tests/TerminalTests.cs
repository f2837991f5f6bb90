using Xunit;

public class TerminalTests
{
    [Fact]
    public void LsAtRootThenMkdirAndCdChangeTheListingAndTheDrivePath()
    {
        VirtualFileSystem.Initialize();
        Assert.Equal(new[] { "\\home", "\\bin" }, TerminalCommands.ExecuteBasic("ls", null));

        TerminalCommands.ExecuteBasic("mkdir docs", null);
        Assert.Equal(new[] { "\\home", "\\bin", "\\docs" }, TerminalCommands.ExecuteBasic("ls", null));
        TerminalCommands.ExecuteBasic("cd home", null);
        Assert.Equal("C:\\root\\home", VirtualFileSystem.GetDrivePath());
        Assert.Equal(new[] { "\\desktop" }, TerminalCommands.ExecuteBasic("ls", null));
    }
}
