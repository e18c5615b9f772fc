/*
 * Drives the game's own classes directly in the engine process, without the start program. The
 * classes covered are the RPN formula parser, encrypted local saves with a backup fallback,
 * BigDecimal string arithmetic, the keyed TimerManager and the classmate state machine. Each test
 * calls public members and checks the results. Timer checks depend on Player.Step advancing game
 * time.
 */
using System;
using System.Globalization;
using System.IO;
using CharacterFSM;
using UnityEngine;
using Xunit;

/// <summary>The rules the game's own classes carry: formulas, saves, timers and the classmate states.</summary>
[Collection("engine")]
public class RulesTests
{
    /// <summary>
    /// Serializable so that LocalDataManager can write it; its type name also names the file
    /// checked below.
    /// </summary>
    [Serializable]
    public class SaveSample
    {
        public int value;
    }

    [Fact]
    public void RpnEvaluatesFormulaWithPrecedenceAndRefusesMalformed()
    {
        RPN rpn = new RPN();
        // Precedence traced: (2+3)=5, 4^2=16, 5*16=80, 10/5=2, 80-2=78, so ^ binds tighter than *
        // and /, which bind tighter than -.
        Assert.True(rpn.Parse("(2+3)*4^2-10/5"));
        Assert.Equal("78", rpn.Evaluate().ToString());
        Assert.True(rpn.Parse("2^100"));
        // 2^100 comes back exact to the last digit, which a long or double result could not hold.
        Assert.Equal("1267650600228229401496703205376", rpn.Evaluate().ToString());
        // An unclosed parenthesis and two adjacent operators both make Parse return false.
        Assert.False(new RPN().Parse("(2+3"));
        Assert.False(new RPN().Parse("2+*3"));
    }

    [Fact]
    public void SavesAreEncryptedAndDamagedMainFileFallsBackToBackup()
    {
        LocalDataManager.Save(new SaveSample { value = 1234567890 });
        string folder = Path.Combine(Application.persistentDataPath, "Local");
        // The main file's name is the 16-character MD5 of the type name, under
        // persistentDataPath/Local.
        string main = Path.Combine(folder, NETCore.Encrypt.EncryptProvider.Md5("SaveSample", NETCore.Encrypt.MD5Length.L16));
        // The field name must not appear in the file, so the save is not plain serialized text.
        Assert.DoesNotContain("value", File.ReadAllText(main));
        Assert.Equal(1234567890, LocalDataManager.Load<SaveSample>().value);

        // The file holds Base64 text; the cipher bytes are kept so they can be damaged in a
        // controlled way below.
        byte[] cipher = Convert.FromBase64String(File.ReadAllText(main));
        // Text that is not even Base64 still loads the saved value, so a second copy must be read.
        File.WriteAllText(main, "damaged");
        Assert.Equal(1234567890, LocalDataManager.Load<SaveSample>().value);

        // A damaged first block decrypts to malformed text.
        cipher[0] ^= 1;
        File.WriteAllText(main, Convert.ToBase64String(cipher));
        Assert.Equal(1234567890, LocalDataManager.Load<SaveSample>().value);
    }

    [Fact]
    public void BigDecimalKeepsIntegerZerosSignsAndLeadingDigits()
    {
        // 10.5-0.5 gives "10", not "10.0": fractional zeros are dropped but integer zeros are
        // kept.
        Assert.Equal("10", BigDecimal.Sub("10.5", "0.5"));
        Assert.Equal("-0.25", BigDecimal.Mul("-0.5", "0.5"));
        // -0.05*0.5 keeps both the sign and the zero after the point: -0.025.
        Assert.Equal("-0.025", BigDecimal.Mul("-0.05", "0.5"));
        // With the third argument true, 0.5*0.5=0.25 comes back as "0".
        Assert.Equal("0", BigDecimal.Mul("0.5", "0.5", true));
        Assert.Equal("-1.23 aa", BigDecimal.ToScientific("-1234567890123456"));
    }

    [Fact]
    public void BigDecimalPowTakesAnyExponentAndFloatText()
    {
        Assert.Equal("1", BigDecimal.Pow(1.5f, 0));
        // A negative exponent gives the reciprocal: 0.5^-2 = 1/0.25 = 4, and exponent 0 gives 1.
        Assert.Equal("4", BigDecimal.Pow(0.5f, -2));
        Assert.Equal("100000000000000000000", BigDecimal.Pow(1e10f, 2));
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes a comma as the decimal separator, yet the result must still read
        // "2.25". The culture is restored in finally so that later tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("2.25", BigDecimal.Pow(1.5f, 2));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TimerIsReplacedByKeyAndBrokenTimerWaitsForResume()
    {
        int fired = 0;
        TimerManager.Instance.AddTimer("t", 1f, () => fired += 1);
        // Adding under the same key "t" replaces the 1-second timer: at 1.2 s nothing has fired.
        TimerManager.Instance.AddTimer("t", 2f, () => fired += 10);
        Player.Step(1.2f);
        Assert.Equal(0, fired);
        // Broken at about 1.2 s into the 2-second timer, about 0.8 s remains, and two further
        // seconds do not consume it.
        TimerManager.Instance.BreakTimer("t");
        Player.Step(2f);
        Assert.Equal(0, fired);
        Assert.InRange(TimerManager.Instance.GetTimerLeft("t"), 0.5f, 1f);
        TimerManager.Instance.ResumeTimer("t");
        Player.Step(1f);
        // Only the second callback's +10 runs, once, and a fired timer reports 0 left.
        Assert.Equal(10, fired);
        Assert.Equal(0f, TimerManager.Instance.GetTimerLeft("t"));
    }

    [Fact]
    public void ClassmateStatesFollowOnlyTheirTransitions()
    {
        ClassmateStateController fsm = new ClassmateStateController(new GameObject("Student"));
        // Before Init there is no current state, so every transition is refused.
        Assert.False(fsm.SetTransition(Transition.Classmate_Normal2Fast));
        fsm.Init();
        Assert.False(fsm.SetTransition(Transition.Classmate_SleepInterupt));
        Assert.True(fsm.SetTransition(Transition.Classmate_Normal2Fast));
        Assert.Equal(StateID.Classmate_Fast, fsm.GetCurrentStateID());
        Assert.False(fsm.SetTransition(Transition.Classmate_Rand_Normal2Sleep));
        // The test implies FastTimeOut returns to Normal, since Rand_Normal2Sleep was refused in
        // Fast and now succeeds.
        Assert.True(fsm.SetTransition(Transition.Classmate_FastTimeOut));
        Assert.True(fsm.SetTransition(Transition.Classmate_Rand_Normal2Sleep));
        Assert.Equal(StateID.Classmate_Sleep, fsm.GetCurrentStateID());
        Assert.False(fsm.SetTransition(Transition.Classmate_Normal2Fast));
        Assert.True(fsm.SetTransition(Transition.Classmate_SleepInterupt));
        Assert.Equal(StateID.Classmate_Normal, fsm.GetCurrentStateID());
    }
}
