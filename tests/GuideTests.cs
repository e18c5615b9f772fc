/*
 * Runs the game through the start program on a new data folder and checks the first-time guide to
 * level 1001: the dark mask, the guide frame and the hand tip, no sign-in pop, and other levels
 * blocked while the guide waits. A second run on the same folder checks that the guide was saved
 * as complete.
 */
using Xunit;

/// <summary>The first-time guides (through the start program).</summary>
public class GuideTests
{
    [Fact]
    public void FirstMapOpenGuidesToLevel1001AndIsSavedComplete()
    {
        string data = StartProgram.NewDataFolder();
        string output = StartProgram.Run(data, null, "step 8\ntap 568 320\nstep 3\nscreen\nclick Level_2\nstep 1\nscreen\nclick Level_1\nstep 3\nscreen");
        string guide = StartProgram.Screen(output, 0);
        Assert.Contains("GuideMask color=(0,0,0,0.6)", guide);
        Assert.Matches("Guide_EnterRiddle\\n *show sprite=guide_frame", guide);
        Assert.Contains("HandTip sprite=hand_tip", guide);
        Assert.DoesNotContain("Pop_Sign", guide);
        // The mask blocks every other level while the guide waits for level 1001.
        Assert.Matches("GuideMask .*\\n.*\\n.*\\n *Guide_EnterRiddle", StartProgram.Screen(output, 1));
        string riddle = StartProgram.Screen(output, 2);
        Assert.Contains("board sprite=Level_1001", riddle);
        Assert.DoesNotContain("HandTip", riddle);

        // Reuses the first run's data folder. The map must now show a clear mask and no hand tip,
        // and the sign-in pop shows instead.
        string again = StartProgram.Run(data, null, "step 8\ntap 568 320\nstep 3\nscreen");
        string map = StartProgram.Screen(again, 0);
        Assert.Contains("GuideMask color=(0,0,0,0)\n", map);
        Assert.DoesNotContain("HandTip", map);
        Assert.Contains("Pop_Sign", map);
    }
}
