/*
 * Runs the start program once per test and asserts on its screen prints: first the logo, then the
 * start screen with its music, then the level map. A second test checks the map's page arrows and
 * swipes.
 */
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
        // The map always opens on its first page of four.
        Assert.Contains("Page text \"1/4\"", map);
    }

    [Fact]
    public void MapPagesStopAtBothEndsAndFollowSwipes()
    {
        // Four Right clicks from page 1 go only as far as 4/4, a left-to-right drag (300 to 800)
        // goes back one page, and three Left clicks from 3/4 stop at 1/4.
        string output = StartProgram.Run("step 8\ntap 568 320\nstep 1\ntap 568 320\nstep 3\nkey KeypadEnter\nstep 1\nscreen\n"
            + "click Window_ChooseLevel/Right\nstep 1\nclick Window_ChooseLevel/Right\nstep 1\nclick Window_ChooseLevel/Right\nstep 1\nclick Window_ChooseLevel/Right\nstep 1\nscreen\n"
            + "drag 300 320 800 320\nstep 1\nscreen\nclick Window_ChooseLevel/Left\nstep 1\nclick Window_ChooseLevel/Left\nstep 1\nclick Window_ChooseLevel/Left\nstep 1\nscreen");
        string first = StartProgram.Screen(output, 0);
        Assert.Contains("Page text \"1/4\"", first);
        // The arrow printed with a material is the one at its end: Left on page 1, Right on page
        // 4.
        Assert.Matches("Left sprite=\\S+ material=", first);
        Assert.DoesNotMatch("Right sprite=\\S+ material=", first);
        string last = StartProgram.Screen(output, 1);
        Assert.Contains("Page text \"4/4\"", last);
        Assert.Matches("Right sprite=\\S+ material=", last);
        Assert.Contains("Page text \"3/4\"", StartProgram.Screen(output, 2));
        Assert.Contains("Page text \"1/4\"", StartProgram.Screen(output, 3));
    }
}
