using UnityEngine;
using Xunit;

/// <summary>
/// The riddle game: a level played through to the next level's unlock (start program), and the rules
/// it rests on (in-process): trigger overlap and the level's HP cost, HP refusal, hint paid once, a saved
/// step past the level's last.
/// </summary>
[Collection("engine")]
public class RiddleTests
{
    /// <summary>Start-program script from launch to level 1001's all-right pop (help closed, guide skipped).</summary>
    public const string PlayLevel1001 =
        "step 8\ntap 568 320\nstep 3\nclick Level_1\nstep 3\nscreen\n" +
        "click help/btnClose\nstep 1\nkey KeypadEnter\nstep 1\ntap 368 380\nclick btnExpose\nstep 3\nscreen\n";

    static GameDataManager Data
    {
        get { return Singleton<GameDataManager>.Instance; }
    }

    /// <summary>Waits for the logo, then closes every window, view and pop, so taps reach what the test opens.</summary>
    static void ClearScreen()
    {
        while (Object.FindObjectsOfType<LogoTransition>().Length > 0)
        {
            Player.Step(1f);
        }
        foreach (WindowBase window in Object.FindObjectsOfType<WindowBase>())
        {
            window.Close();
        }
        MonoSingleton<GameViewManager>.Instance.CloseAll();
        // A pop left open (by a failed test) would queue the ones under test behind it.
        for (int i = 0; i < 5 && MonoSingleton<PopWindowManager>.Instance.openPopWindowCount > 0; i++)
        {
            foreach (PopWindowBase pop in Object.FindObjectsOfType<PopWindowBase>())
            {
                pop.Close();
            }
            Player.Step(1f);
        }
    }

    /// <summary>Enters a level as the map does (load, riddle view) over a clear screen, then sets 10 HP.</summary>
    static void EnterLevel(int levelID)
    {
        ClearScreen();
        Data.LoadLevel(levelID);
        MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_Riddle>(GameViewName.GameView_Riddle);
        Data.ChangeHP(10);
        Player.Step(0.5f);
    }

    /// <summary>Marks a screen point on the board and submits it, then waits for the answer flash to end.</summary>
    static void Submit(float x, float y)
    {
        Player.Tap(x, y);
        Assert.True(Player.Click("GameView_Riddle/btnExpose"));
        Player.Step(2f);
    }

    [Fact]
    public void LevelPlayedThroughUnlocksNextLevel()
    {
        // Back on the map the hang-up guide starts; KeypadEnter skips it so level 2 can be tapped.
        string output = StartProgram.Run(PlayLevel1001 +
            "click Btn_NextLevel\nstep 3\nkey KeypadEnter\nstep 1\nscreen\nclick Level_2\nstep 3\nscreen");
        string riddle = StartProgram.Screen(output, 0);
        Assert.Contains("board sprite=Level_1001", riddle);
        Assert.Contains("plotLabel text \"1.", riddle);
        Assert.Contains("Txt_HP text \"10\"", riddle);
        Assert.Contains("Pop_Riddle_AllRight", StartProgram.Screen(output, 1));
        string map = StartProgram.Screen(output, 2);
        Assert.Matches("Level_1 .*\\n.*\\n.*\\n.*State\\n *Done", map);
        Assert.Matches("Level_2 .*\\n.*\\n.*\\n.*State\\n *PlayNotice", map);
        Assert.Contains("HeartPoint text \"12\"", map);
        Assert.Contains("board sprite=Level_1002", StartProgram.Screen(output, 3));
    }

    [Fact]
    public void WrongPlaceFailsAtTheLevelsHpCostAndRightPlacePasses()
    {
        // Past level 1002 a wrong answer costs 2 HP; trigger of 1003 is at screen (688, 350).
        EnterLevel(1003);
        Submit(300, 500);
        Assert.Equal(8, Data.HeartPoint);
        Assert.True(Player.Click("Pop_Riddle_Fail/Btn_Close"));
        Player.Step(1f);

        // Up to level 1002 it costs nothing; trigger of 1002's first step is at screen (568, 360).
        EnterLevel(1002);
        Submit(300, 500);
        Assert.Equal(10, Data.HeartPoint);
        Assert.True(Player.Click("Pop_Riddle_Fail/Btn_Close"));
        Player.Step(1f);
        Submit(568, 360);
        Assert.Equal(10, Data.HeartPoint);
        Assert.Contains("粉笔灰一路通向后排", Player.PrintScreen());
        Assert.True(Player.Click("Pop_Riddle_Suc/Btn_Close"));
        Player.Step(1f);
        Assert.Contains("plotLabel text \"2.", Player.PrintScreen());
    }

    [Fact]
    public void HpBelowZeroIsRefusedAndUnpaidLevelOpensShop()
    {
        ClearScreen();
        Data.ChangeHP(0);
        Assert.False(Data.ChangeHP_By_Notice(-1));
        Assert.Equal(0, Data.HeartPoint);

        // Past level 1002 the first entry costs 2 HP.
        Data.ChangeHP(1);
        Data.LoadLevel(1006);
        Assert.False(Data.CanPayForLevel());
        Player.Step(0.5f);
        Assert.Contains("体力不足 无法进入关卡", Player.PrintScreen());
        Assert.True(Player.Click("Pop_Shop_HP/Btn_Close"));
        Player.Step(1f);
        // Above the auto-recover cap, so no recovery mixes in.
        Data.ChangeHP(12);
        MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_Riddle>(GameViewName.GameView_Riddle);
        Assert.Equal(10, Data.HeartPoint);
    }

    [Fact]
    public void HintIsPaidOncePerStep()
    {
        EnterLevel(1005);
        Assert.True(Player.Click("GameView_Riddle/btnHint"));
        Player.Step(0.5f);
        Assert.True(Player.Click("Pop_Riddle_Hint/Origin/Btn_PayHint"));
        Assert.Equal(10 - Data._GameConfig.Pay_Hint, Data.HeartPoint);
        Assert.True(Player.Click("Pop_Riddle_Hint/Btn_Close"));
        Player.Step(1f);

        Assert.True(Player.Click("GameView_Riddle/btnHint"));
        Player.Step(0.5f);
        Assert.Contains("Txt_Hint text \"注意趴着的人\"", Player.PrintScreen());
        Assert.Null(Player.FindNode("Pop_Riddle_Hint/Origin"));
        Assert.Equal(10 - Data._GameConfig.Pay_Hint, Data.HeartPoint);
        Assert.True(Player.Click("Pop_Riddle_Hint/Btn_Close"));
        Player.Step(1f);
    }

    [Fact]
    public void UnreliableBuildShowsPopInsteadOfLevelOnceLevel1015IsUnlocked()
    {
        Assert.False(GameManager.IsAppReliable);
        EnterLevel(1001);
        Assert.DoesNotContain("Pop_UnReliable", Player.PrintScreen());
        Data.UnlockLevel(1015);
        try
        {
            EnterLevel(1001);
            Assert.Contains("Pop_UnReliable", Player.PrintScreen());
        }
        finally
        {
            Data._PlayState.PlayRiddleStates.Get(1015).IsUnlock = false;
            Data.SaveLevelPlayStatus();
            foreach (PopWindowBase pop in Object.FindObjectsOfType<PopWindowBase>())
            {
                pop.Close();
            }
            Player.Step(1f);
        }
    }

    [Fact]
    public void ProgressSavedPastTheLastStepPlaysTheLastStep()
    {
        ClearScreen();
        Data.LoadLevel(1002);
        Data._CurrentRiddleData._RiddleLevelState.PlayProgress = 2;
        try
        {
            MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_Riddle>(GameViewName.GameView_Riddle);
            Player.Step(1f);
            Assert.Contains("plotLabel text \"2.", Player.PrintScreen());
            Data.ChangeHP(10);
            // Level 1001's help, left up by an earlier test, would cover the board: closed, and its guide skipped.
            Player.Click("GameView_Riddle/help/btnClose");
            Player.Key(KeyCode.KeypadEnter);
            Player.Step(1f);
            Submit(748, 420);
            Assert.Contains("Pop_Riddle_AllRight", Player.PrintScreen());
        }
        finally
        {
            Data._CurrentRiddleData._RiddleLevelState.PlayProgress = 0;
            Data.SaveLevelPlayStatus();
        }
    }
}
