/*
 * Plays level 1 in one start-program run, first with a wrong tap and then the right one, and
 * checks the order of the TalkingData lines in its output.
 */
using Xunit;

/// <summary>The statistics a riddle level sends to TalkingData (through the start program).</summary>
public class StatisticsTests
{
    [Fact]
    public void LevelStartWrongAnswerAndPassSendTheirMissionEventsWithTheLevelId()
    {
        string output = StartProgram.Run("step 8\ntap 568 320\nstep 3\nclick Level_1\nstep 3\nclick help/btnClose\nstep 1\nkey KeypadEnter\nstep 1\n"
            + "tap 568 360\nclick btnExpose\nstep 3\nclick Pop_Riddle_Fail/Btn_Close\nstep 1\ntap 368 380\nclick btnExpose\nstep 3");
        int begin = output.IndexOf("TalkingData MissionBegin 1001\n");
        int failed = output.IndexOf("TalkingData MissionFailed 1001 ");
        int completed = output.IndexOf("TalkingData MissionCompleted 1001\n");
        // A missing line gives -1 and fails the first check. The output is passed as the message
        // so that a failure shows it.
        Assert.True(0 <= begin && begin < failed && failed < completed, output);
    }
}
