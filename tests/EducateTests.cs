/*
 * Drives the educate chase through the start program after level 1001's riddle: a countdown,
 * tapping Btn_Chase until the student catches the teacher, the bonus pop, and a second chase whose
 * ad bonus may be paid only once. In-process, EducateRulesTests checks that a chase closed during
 * play and opened again stays still through its new countdown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The educate chase after a riddle level (through the start program).</summary>
public class EducateTests
{
    [Fact]
    public void ChaseTappedUntilCaughtShowsBonus()
    {
        // Fifteen taps, each as its own click command, are expected to be enough to end the chase
        // in a catch.
        string taps = string.Concat(Enumerable.Repeat("click Btn_Chase\n", 15));
        string output = StartProgram.Run(RiddleTests.PlayLevel1001 +
            "click Btn_Educate\nstep 1.5\nscreen\nstep 3\nscreen\n" + taps + "step 2\nscreen");
        // The script's first screen after the Btn_Educate click comes 1.5 s in, which is still
        // during the countdown, so one of the digits 1 to 3 is showing.
        string countdown = StartProgram.Screen(output, 2);
        Assert.Contains("GameView_Educate", countdown);
        Assert.Matches("CenterFocusText text \"[1-3]\"", countdown);
        // At 4.5 s after the click the countdown is over: "Start!" shows and the chase music is
        // playing.
        string play = StartProgram.Screen(output, 3);
        Assert.Contains("CenterFocusText text \"Start!\"", play);
        Assert.Contains("BGM: bgm_educate", play);
        // The 2 s after the last tap let the catch close the chase view and open the bonus pop.
        string caught = StartProgram.Screen(output, 4);
        Assert.Contains("Pop_Educate_Bonus", caught);
        Assert.Contains("Txt_Bonus text \"+2\"", caught);
        Assert.Contains("Txt_AdBonus text \"+7\"", caught);
        Assert.DoesNotContain("GameView_Educate", caught);
    }

    [Fact]
    public void SecondWinsAdBonusIsPaidOnce()
    {
        // The same chase is run twice, once after each riddle level, with 14 taps each time.
        string chase = "click Btn_Educate\nstep 4.5\n" + string.Concat(Enumerable.Repeat("click Btn_Chase\n", 14)) + "step 2\n";
        string output = StartProgram.Run(RiddleTests.PlayLevel1001 + chase + "click Btn_Bonus\nstep 3\nclick GuideMask/Pass\nstep 1\n" +
            "click Level_1\nstep 3\ntap 368 380\nclick btnExpose\nstep 3\n" + chase + "screen\nclick Btn_AdBonus\nstep 3\nscreen");
        Assert.Contains("Txt_HP text \"12\"", StartProgram.Screen(output, 2));
        // The pattern is matched over the whole output, so the reward ad must be shown just once
        // across both wins.
        Assert.Single(Regex.Matches(output, "showRewardAd"));
        Assert.Contains("HeartPoint text \"17\"", StartProgram.Screen(output, 3));
    }
}

/// <summary>The chase's round state, in-process.</summary>
[Collection("engine")]
public class EducateRulesTests
{
    [Fact]
    public void ChaseClosedDuringPlayAndOpenedAgainStandsStillThroughTheCountdown()
    {
        GameViewManager views = MonoSingleton<GameViewManager>.Instance;
        GameView_Educate view = views.OpenWindow<GameView_Educate>(GameViewName.GameView_Educate);
        Player.Step(4.5f);
        view.Btn_CloseWindow();
        views.OpenWindow<GameView_Educate>(GameViewName.GameView_Educate);
        Player.Step(1f);
        Assert.True(Player.Click("GameView_Educate/Btn_Chase"));
        Assert.Equal(0.3f, view.student.value);
        Assert.Equal(0f, view.teacher.value);
        view.Close();
    }
}
