using System.IO;
using Xunit;

/// <summary>The start, the first screens and the saves (through the start program).</summary>
public class StartTests
{
    [Fact]
    public void LaunchShowsLogoThenStartScreenAndTapOpensLevelMap()
    {
        string output = StartProgram.Run("step 1\nscreen\nstep 8\nscreen\ntap 568 320\nstep 1\ntap 568 320\nstep 3\nscreen");
        Assert.Contains("LogoTransition", StartProgram.Screen(output, 0));
        string start = StartProgram.Screen(output, 1);
        Assert.Contains("Window_Start", start);
        Assert.Contains("BGM: bgm_start", start);
        string map = StartProgram.Screen(output, 2);
        Assert.Contains("Window_ChooseLevel", map);
        Assert.Contains("Page text \"1/4\"", map);
    }
}
