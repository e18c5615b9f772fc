/*
 * Checks the classroom two ways. Through the start program, HangUpTests drags across students to
 * collect books, buys an item level with a click, and resumes a committee patrol after the game
 * quits and starts again. In-process, HangUpRulesTests first resets the shared game data with
 * EnterClassroom, which sets one student, 1000 learn points and level 1 items and hides the
 * drifting items. It then checks the exam bands, offline pay, the day countdown, level-ups and
 * unlocks, and the students' states, reading values and views straight from the singletons.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CharacterFSM;
using UnityEngine;
using Xunit;

/// <summary>The classroom through the start program: books collected by a drag, an item level-up, the committee patrol across a quit.</summary>
public class HangUpTests
{
    // Start screen, map and classroom, skipping a first-time guide on each.
    const string EnterClassroom = "step 8\nclick Window_Start/Tap\nstep 3\nkey KeypadEnter\nstep 1\n"
        + "click Window_ChooseLevel/ClassRoom\nstep 1\nkey KeypadEnter\n";

    /// <summary>
    /// Counts the book sprites on a screen, one match for each book icon line.
    /// </summary>
    static int Books(string screen)
    {
        return Regex.Matches(screen, "Book\\d sprite=Book").Count;
    }

    [Fact]
    public void DragAcrossStudentsCollectsBooksForLearnPoints()
    {
        // The classroom opens about 1 s after the click and its student makes a book each 3 s, so 8.5 s
        // after the click it holds two and the next comes after 10 s. Item 1001 starts on that seat and
        // may take one book before it drifts off (by 7 s, not back within 18 s).
        string output = StartProgram.Run(EnterClassroom + "step 7.5\nscreen\ndrag 40 490 850 490 0.5\nstep 0.05\nscreen\nstep 0.5\nscreen");
        string before = StartProgram.Screen(output, 0);
        string points = Regex.Match(before, "LearnPoint text \"([^\"]*)\"").Groups[1].Value;
        // "1.01K" means item 1001 had already taken a book worth 10 before the screen.
        Assert.Contains(points, new[] { "1K", "1.01K" });
        Assert.InRange(Books(before), 1, 2);
        string during = StartProgram.Screen(output, 1);
        // The drag takes exactly one book, and its paper effect and a floating "10" show 0.05 s
        // later.
        Assert.Equal(Books(before) - 1, Books(during));
        Assert.Contains("Hangup_Papers", during);
        Assert.Contains("Hangup_TextFly(Clone) text \"10\"", during);
        string after = StartProgram.Screen(output, 2);
        // 0.5 s later the 10 points are added to whichever total was read before.
        Assert.Contains("LearnPoint text \"" + (points == "1K" ? "1.01K" : "1.02K") + "\"", after);
    }

    [Fact]
    public void ClickOnItemPaysItsCostInLearnPointsForNextLevel()
    {
        string output = StartProgram.Run(EnterClassroom + "step 1\nscreen\nclick Window_HangUp/Items/TeacherItem_1001\nstep 1\nscreen");
        string before = StartProgram.Screen(output, 0);
        // At level 1, item 1001 describes 30 points per offline minute and costs 50 to level up.
        Assert.Matches("TeacherItem_1001 .*\\n.*\\n.*\\n *Lv text \"Lv.1\"\\n *Describe text \"离线时每分钟获得30学分\"\\n *Cost text \"50\"", before);
        string after = StartProgram.Screen(output, 1);
        // One click pays the 50 (1000 - 50 = 950) and moves to level 2, which gives 40 per minute
        // and costs 140 for the next level.
        Assert.Matches("TeacherItem_1001 .*\\n.*\\n.*\\n *Lv text \"Lv.2\"\\n *Describe text \"离线时每分钟获得40学分\"\\n *Cost text \"140\"", after);
        Assert.Contains("LearnPoint text \"950\"", after);
    }

    /// <summary>
    /// Reads the "m:ss" patrol countdown as seconds, for example "2:05" gives 2*60 + 5 = 125. The
    /// screen text is put in the failure message.
    /// </summary>
    static int PatrolSeconds(string screen)
    {
        Match m = Regex.Match(screen, "PatrolRemain text \"(\\d+):(\\d+)\"");
        Assert.True(m.Success, screen);
        return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
    }

    [Fact]
    public void CommitteePatrolStartedByItsAdResumesAfterQuitWithItsRemainingTime()
    {
        // Both runs share this data folder, so the second run reads what the first one saved.
        string folder = StartProgram.NewDataFolder();
        string first = StartProgram.Run(folder, null, EnterClassroom + "step 1\nclick ClassCommitteeButton\nstep 1\nclick Pop_ClassCommittee/MainBtn\nstep 5\nscreen");
        int atQuit = PatrolSeconds(StartProgram.Screen(first, 0));
        // The guides were already passed in the first run, so this run closes the sign-in pop
        // instead of skipping guides.
        string second = StartProgram.Run(folder, null, "step 8\nclick Window_Start/Tap\nstep 3\nkey KeypadEnter\nstep 1\nclick Btn_Sign\nstep 1\n"
            + "click Window_ChooseLevel/ClassRoom\nstep 1.5\nscreen");
        // The saved remaining time must resume with no more than one second lost across the quit.
        Assert.InRange(PatrolSeconds(StartProgram.Screen(second, 0)), atQuit - 1, atQuit);
    }
}

/// <summary>
/// The rules the classroom's jobs rest on, in-process: exam score distribution and bonus, offline minutes
/// and cap, day countdown, item level-ups and their cost, unlock count, students' patrol and sleep states.
/// </summary>
[Collection("engine")]
public class HangUpRulesTests
{
    static GameDataManager Data
    {
        get { return Singleton<GameDataManager>.Instance; }
    }

    /// <summary>
    /// Steps in 0.1 s frames until the condition holds or the given number of seconds has passed,
    /// then asserts the condition, so a timeout fails the test.
    /// </summary>
    static void StepUntil(Func<bool> done, float maxSeconds)
    {
        for (float t = 0; t < maxSeconds && !done(); t += 0.1f)
        {
            Player.Step(0.1f);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Opens the classroom as the map does, not for the first time, with nothing over it: one student,
    /// 1000 learn points, items at level 1, no offline time recorded, no patrol.
    /// </summary>
    static GameView_HangUp EnterClassroom()
    {
        // Waits until the logo transitions are gone before closing anything, so none of them is
        // left over the classroom.
        while (UnityEngine.Object.FindObjectsOfType<LogoTransition>().Length > 0)
        {
            Player.Step(1f);
        }
        foreach (PopWindowBase pop in UnityEngine.Object.FindObjectsOfType<PopWindowBase>())
        {
            pop.Close();
        }
        foreach (WindowBase window in UnityEngine.Object.FindObjectsOfType<WindowBase>())
        {
            window.Close();
        }
        MonoSingleton<GameViewManager>.Instance.CloseAll();
        Player.Step(1f);
        // Unpauses everything, since a test that ran before may have left the game paused.
        GameBase.SetPauseAll(false);
        // Keeps only the first student. The learn points are stored as a string.
        Data._PlayerData.studentTotal.RemoveRange(1, Data._PlayerData.studentTotal.Count - 1);
        Data._PlayerData.learnPoint = "1000";
        Data._PlayerData.offLineBonusFrom_Timestamp = -1;
        Data._PlayerData.ClassCommitteePatrolTimeRemain = 0;
        // A count of 1 marks the classroom as entered before, so its first-time guide does not
        // open.
        Data._PlayState.PlayHangupStates.EnterHangUpGameTimes = 1;
        Data._StudentNumberLastCheck = 1;
        Data.m_IsClassCommitteePatroling = false;
        Data.m_HangupLevelUpTimes = 1;
        // Every level-up below is counted from level 1 for items 1001 to 1004.
        for (int id = 1001; id <= 1004; id++)
        {
            Data.GetItemState(id).lv = "1";
        }
        GameView_HangUp view = MonoSingleton<GameViewManager>.Instance.OpenWindow<GameView_HangUp>(GameViewName.GameView_HangUp);
        // The drifting classroom items would collect books and change the learn points at random.
        foreach (TeacherGameItem item in UnityEngine.Object.FindObjectsOfType<TeacherGameItem>())
        {
            item.ToggleVisible(false);
        }
        Player.Step(0.5f);
        return view;
    }

    static T Pop<T>(PopWindowName name) where T : PopWindowBase
    {
        return MonoSingleton<PopWindowManager>.Instance.GetWindow<T>(name);
    }

    [Fact]
    public void MonthTestDistributesStudentsByExamLevelAndPaysBonusTimesAdMult()
    {
        EnterClassroom();
        for (int i = 0; i < 9; i++)
        {
            Data._PlayerData.studentTotal.Add(new ClassmateData());
        }
        // Item 1004 at level 1 is worth 310: exam level 0, bands 0.5/0.25/0.125/0.0625/0.0625 of 10
        // students, floored, and the band where the shares reach 1 takes the remainder.
        Pop_MonthTest pop = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_MonthTest>(PopWindowName.Pop_MonthTest);
        // The expected counts trace the bands for 10 students: 0.5*10 = 5, 0.25*10 = 2.5 gives 2,
        // 0.125*10 = 1.25 gives 1, and 0.0625*10 = 0.625 gives 0. The fifth band reaches a total
        // of 1, so it takes the remaining 10 - 8 = 2.
        Assert.Equal("5人 2人 1人 0人 2人 0人 0人 0人", string.Join(" ",
            Enumerable.Range(0, 8).Select(i => pop._scoreTotal.GetChild(i).GetComponent<UnityEngine.UI.Text>().text)));
        // Each band scores in its own range: 0-399, 400-449, 450-499, ...
        Assert.InRange(int.Parse(pop._averageScore.text), 235, 459);
        // 1.11^1*1*310*10*0.15 + 1.155^1*1*10*1.4
        Assert.Equal(" 532.32", pop._bonus.text);
        // Taking the bonus with the ad adds three times the bonus: 1000 + 3*532.32 = 2596.96.
        Assert.True(Player.Click("Pop_MonthTest/GetBonusAD"));
        Player.Step(3f);
        Assert.False(pop.IsOpen);
        Assert.Equal("2596.96", Data.LearnPoint);

        // From exam level 7 on the last row: bands 600-649, 650-699 and 700.
        ScoreSimulate top = new ScoreSimulate(1f);
        // 12 is past the last row, so row 7's shares are used. The counts still add up to the 10
        // students held.
        top.Create(12);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 2, 7 }, top._scoreDistribute);
        Assert.InRange(top._averageScore, 680, 694);

        // Shares in tenths add up to a float a little above 1.
        float[] shares = Data._ScoreSimulateConfigs.scoreSimulateConfigs[0].scoreArray;
        // In floats, 0.1 + 0.2 + 0.4 + 0.1 + 0.2 comes out a little above 1. The expected counts
        // show that no student is lost or added to the last band. The config is shared by the
        // whole collection, so the finally block puts it back.
        Data._ScoreSimulateConfigs.scoreSimulateConfigs[0].scoreArray = new[] { 0f, 0f, 0f, 0.1f, 0.2f, 0.4f, 0.1f, 0.2f };
        try
        {
            top.Create(0);
            Assert.Equal(new[] { 0, 0, 0, 1, 2, 4, 1, 2 }, top._scoreDistribute);
        }
        finally
        {
            Data._ScoreSimulateConfigs.scoreSimulateConfigs[0].scoreArray = shares;
        }
    }

    [Fact]
    public void OfflineMinutesPayItem1001PerMinuteUpToTheCap()
    {
        EnterClassroom();
        Pop_OffLineBonus pop = Pop<Pop_OffLineBonus>(PopWindowName.Pop_OffLineBonus);
        // A 50 s pause is less than one offline minute, so the offline pop must not open.
        Player.Pause(50f);
        Player.Step(1f);
        Assert.True(pop == null || !pop.IsOpen);

        // 90 minutes at 30 points a minute gives 2700, shown as "x2.7K". Taking the single bonus
        // gives 1000 + 2700 = 3700.
        Player.Pause(90 * 60f);
        Player.Step(1f);
        pop = Pop<Pop_OffLineBonus>(PopWindowName.Pop_OffLineBonus);
        Assert.True(pop.IsOpen);
        Assert.Equal("1h:30m", pop._textOffline.text);
        Assert.Equal("x2.7K", pop._textBonus.text);
        Assert.False(Data.IsFullOutLineBonus());
        Assert.True(Player.Click("Pop_OffLineBonus/Single"));
        Player.Step(1f);
        Assert.Equal("3700", Data.LearnPoint);

        // 500 minutes are capped at 2 h: 120*30 = 3600, and 3700 + 3600 = 7300. After the payout
        // the bonus is no longer full.
        Player.Pause(500 * 60f);
        Player.Step(1f);
        Assert.True(Data.IsFullOutLineBonus());
        Assert.Equal("2h:0m", pop._textOffline.text);
        Assert.Equal("x3.6K", pop._textBonus.text);
        Assert.True(Player.Click("Pop_OffLineBonus/Single"));
        Player.Step(1f);
        Assert.Equal("7300", Data.LearnPoint);
        Assert.False(Data.IsFullOutLineBonus());
    }

    [Fact]
    public void DaysFallEachSecondPerDayWithGiftOnMultiplesOf30AndFinalTestAtZero()
    {
        EnterClassroom();
        Window_HangUp window = WindowManager.Instance.GetWindow<Window_HangUp>(WindowName.Window_HangUp);
        window.scoreList.gameObject.SetActive(false);
        // 31 is saved first, so a saved 30 can only come from the save made when day 30 is
        // reached.
        Data._PlayerData.dayRemaining = 31;
        Data.SavePlayerData();
        // Each day is given up to 5.5 s to pass.
        StepUntil(() => Data._PlayerData.dayRemaining == 30, 5.5f);
        Assert.Equal("30天", window.learnDay.text);
        Assert.False(window.scoreList.gameObject.activeSelf);
        // Saved on every fifth day only.
        Assert.Equal(30f, LocalDataManager.Load<PlayerData>().dayRemaining);
        // Day 29 is not a fifth day, so the saved value stays 30. The score list shows from here
        // on, and opening the month test from BonusButton hides it.
        StepUntil(() => Data._PlayerData.dayRemaining == 29, 5.5f);
        Assert.Equal(30f, LocalDataManager.Load<PlayerData>().dayRemaining);
        Assert.True(window.scoreList.gameObject.activeSelf);
        Assert.True(Player.Click("Window_HangUp/Top/BonusButton"));
        Player.Step(0.5f);
        Assert.True(Pop<Pop_MonthTest>(PopWindowName.Pop_MonthTest).IsOpen);
        Assert.False(window.scoreList.gameObject.activeSelf);
        Assert.True(Player.Click("Pop_MonthTest/GetBonus"));
        Player.Step(1f);

        // At 0 days the final test pop opens and pauses the classroom window. When the pop closes,
        // the window resumes and the count starts again at 90.
        Data._PlayerData.dayRemaining = 0;
        StepUntil(() => Pop<Pop_FinalTest>(PopWindowName.Pop_FinalTest) != null && Pop<Pop_FinalTest>(PopWindowName.Pop_FinalTest).IsOpen, 5.5f);
        Assert.True(window.IsPaused);
        StepUntil(() => !Pop<Pop_FinalTest>(PopWindowName.Pop_FinalTest).IsOpen, 6f);
        Assert.False(window.IsPaused);
        Assert.Equal(90f, Data._PlayerData.dayRemaining);
    }

    [Fact]
    public void ClickLevelsUpAsOftenAsSetWhilePointsLastAndEveryTenthLevelOffersThreeMore()
    {
        EnterClassroom();
        TeacherItem item = UnityEngine.Object.FindObjectsOfType<TeacherItem>().First(x => x.itemID == 1001);
        // Levels 1 -> 2 -> 3 cost 50 + 140; the third step (290) is more than what is left.
        Data._PlayerData.learnPoint = "250";
        Data.m_HangupLevelUpTimes = 5;
        Assert.True(Player.Click("Window_HangUp/Items/TeacherItem_1001"));
        Player.Step(0.5f);
        Assert.Equal("3", Data.GetItemState(1001).lv);
        Assert.Equal("60", Data.LearnPoint);
        Assert.Equal("Lv.3", item.txtLv.text);
        Assert.Equal("290", item.txtLearnPoint.text);

        // The single level-up from 9 to 10 is expected to cost all 2450 points, leaving 0.
        Data.GetItemState(1001).lv = "9";
        Data._PlayerData.learnPoint = "2450";
        Data.m_HangupLevelUpTimes = 1;
        Assert.True(Player.Click("Window_HangUp/Items/TeacherItem_1001"));
        Player.Step(0.5f);
        Assert.Equal("10", Data.GetItemState(1001).lv);
        Assert.Equal("0", Data.LearnPoint);
        // The second bonus (the drifting item's collect delay), 3/(1+0.1*lv).
        Assert.Equal("1.5", Data.GetItemBonusValue(1001).lastValue2);
        Assert.True(Pop<Pop_LvUpBonus>(PopWindowName.Pop_LvUpBonus).IsOpen);
        // Taking the level-up bonus adds three levels, from 10 to 13, and the item's label
        // follows.
        Assert.True(Player.Click("Pop_LvUpBonus/Get"));
        Player.Step(3f);
        Assert.Equal("13", Data.GetItemState(1001).lv);
        Assert.Equal("Lv.13", item.txtLv.text);
    }

    [Fact]
    public void ItemsUnlockWhenEnoughStudentsAreHeld()
    {
        EnterClassroom();
        TeacherItem item = UnityEngine.Object.FindObjectsOfType<TeacherItem>().First(x => x.itemID == 1003);
        // With one student, item 1003 still needs 2 more. Clicking it then changes neither its
        // level nor the points.
        Assert.Equal(2, Data.ItemUnlockNeed(1003));
        Assert.Equal("还需2人解锁", item.lockText.text);
        Assert.False(item.linkItem.gameObject.activeSelf);
        Assert.True(Player.Click("Window_HangUp/Items/TeacherItem_1003"));
        Player.Step(0.5f);
        Assert.Equal("1", Data.GetItemState(1003).lv);
        Assert.Equal("1000", Data.LearnPoint);

        // Three students added bring the need to 0. The lock hides, the item shows, and a click
        // buys level 2.
        Data.AddStudent();
        Data.AddStudent();
        Data.AddStudent();
        Assert.Equal(0, Data.ItemUnlockNeed(1003));
        Assert.False(item.lockShow.gameObject.activeSelf);
        Assert.True(item.linkItem.gameObject.activeSelf);
        Assert.True(Player.Click("Window_HangUp/Items/TeacherItem_1003"));
        Player.Step(0.5f);
        Assert.Equal("2", Data.GetItemState(1003).lv);
    }

    [Fact]
    public void PatrolTurnsStudentsFastAndBackAndSleepersWakeOnTimeTouchOrPatrol()
    {
        EnterClassroom();
        ClassmateNode student = UnityEngine.Object.FindObjectsOfType<ClassmateNode>().First(x => x._Data != null);
        // The patrol flag puts the student in the fast state within 0.2 s, and clearing it brings
        // the student back to normal within 0.1 s.
        Data.m_IsClassCommitteePatroling = true;
        Player.Step(0.2f);
        Assert.Equal(StateID.Classmate_Fast, student._FSM.GetCurrentStateID());
        Data.m_IsClassCommitteePatroling = false;
        Player.Step(0.1f);
        Assert.Equal(StateID.Classmate_Normal, student._FSM.GetCurrentStateID());

        // Asleep: no books; awake again after SleepLimit[1] (5 s).
        student._Data.nowBookNumber = 0;
        student._FSM.SetTransition(Transition.Classmate_Rand_Normal2Sleep);
        // 4.5 s is still short of the 5 s sleep, and the book count stays 0. One more second
        // passes 5 s, and the student wakes.
        Player.Step(4.5f);
        Assert.Equal(StateID.Classmate_Sleep, student._FSM.GetCurrentStateID());
        Assert.Equal(0, student._Data.nowBookNumber);
        Player.Step(1f);
        Assert.Equal(StateID.Classmate_Normal, student._FSM.GetCurrentStateID());

        student._FSM.SetTransition(Transition.Classmate_Rand_Normal2Sleep);
        // A touch wakes the sleeper at once, with no frame stepped.
        student.TriggerStudentByFinger();
        Assert.Equal(StateID.Classmate_Normal, student._FSM.GetCurrentStateID());

        student._FSM.SetTransition(Transition.Classmate_Rand_Normal2Sleep);
        // Starting a patrol wakes the sleeper straight into the fast state. The flag is then
        // cleared and one frame stepped so the student is not left patrolling.
        Data.m_IsClassCommitteePatroling = true;
        Player.Step(0.2f);
        Assert.Equal(StateID.Classmate_Fast, student._FSM.GetCurrentStateID());
        Data.m_IsClassCommitteePatroling = false;
        Player.Step(0.1f);
    }
}
