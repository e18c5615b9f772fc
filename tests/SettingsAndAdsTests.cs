/*
 * Covers the settings pop, its link buttons, language labels, reward ads and the pop queue. The
 * first two tests run the start program as a child process and read its screen prints and OpenURL
 * lines. The rest call the managers in the engine process, advancing time with Player.Step.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>The settings pop's audio toggle and links (through the start program), the reward ad paths of AdPlayManager and the pop queue.</summary>
[Collection("engine")]
public class SettingsAndAdsTests
{
    [Fact]
    public void AudioOffIsSavedWhenSettingsCloseSoNextStartStaysSilent()
    {
        // Both runs share one data folder, so the second start reads what the first saved.
        string folder = StartProgram.NewDataFolder();
        // step 8 passes the logo, the tap opens the map, and KeypadEnter skips the map guide so
        // SettingButton can be reached.
        string first = StartProgram.Run(folder, null, "step 8\ntap 568 320\nstep 3\nkey KeypadEnter\nstep 1\nclick SettingButton\nstep 0.5\nclick Pop_Setting/Audio\nstep 0.2\nscreen\nclick Pop_Setting/Btn_Close\nstep 0.5");
        string toggled = StartProgram.Screen(first, 0);
        Assert.Contains("Off sprite=icon_audio_off", toggled);
        Assert.Contains("BGM: none", toggled);

        // The start screen otherwise plays bgm_start; "BGM: none" shows the saved audio-off
        // setting was loaded.
        string second = StartProgram.Run(folder, null, "step 8\nscreen");
        Assert.Contains("Window_Start", StartProgram.Screen(second, 0));
        Assert.Contains("BGM: none", StartProgram.Screen(second, 0));
    }

    [Fact]
    public void RateUsAndAMoreGameButtonOpenTheirLinksFromTheUrlAsset()
    {
        string output = StartProgram.Run("step 8\ntap 568 320\nstep 3\nkey KeypadEnter\nstep 1\nclick SettingButton\nstep 0.5\nclick Pop_Setting/RateUs\nstep 1\n"
            + "click SettingButton\nstep 0.5\nclick Pop_Setting/MoreGame\nstep 1\nclick Pop_MoreGame/Game3\nstep 0.2");
        // The expected links come from the game's own URL asset. The trailing newline makes each
        // one match a whole printed line.
        JsonElement urls = JsonDocument.Parse(File.ReadAllText(Path.Combine(StartProgram.RepoRoot, "Assets/Resources/Url/FenroVio.json"))).RootElement;
        Assert.Contains("OpenURL " + urls.GetProperty("rateUs").GetString() + "\n", output);
        Assert.Contains("OpenURL " + urls.GetProperty("moreGame3").GetString() + "\n", output);
    }

    [Fact]
    public void WithoutAnAdNothingIsGrantedAndCentreMessageSaysNoVideo()
    {
        int rewarded = 0;
        StandInAds.NoFill = true;
        try
        {
            AdPlayManager.Instance.PlayReward(() => rewarded++);
            Player.Step(2f);
        }
        finally
        {
            StandInAds.NoFill = false;
        }
        Assert.Equal(0, rewarded);
        Assert.Contains("没有获取到视频", Player.PrintScreen());
    }

    [Fact]
    public void LanguageLabelsShowTableTextFollowLanguageChangesAndShowUnknownIdsAsIs()
    {
        Pop_MoreGame pop = MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_MoreGame>(PopWindowName.Pop_MoreGame);
        UnityEngine.UI.Text title = pop.transform.Find("Title").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("更多游戏", title.text);
        LanguageManager.Instance.ChangeLanguage(MultiLanguageType.English);
        Assert.Equal("More Games", title.text);
        // Chinese is restored before closing so that later tests see the default texts.
        LanguageManager.Instance.ChangeLanguage(MultiLanguageType.Chinese);
        pop.Close();
        Player.Step(1f);
        // An id missing from the table comes back unchanged as the text.
        Assert.Equal("999999", LanguageManager.Instance.GetText("999999"));
    }

    [Fact]
    public void ClosingAPopQueuedBehindAnotherLeavesTheOpenOneAtTheHead()
    {
        PopWindowManager pops = MonoSingleton<PopWindowManager>.Instance;
        // A leftover pop would sit at the head of the queue and change the count.
        foreach (PopWindowBase left in Object.FindObjectsOfType<PopWindowBase>())
        {
            left.Close();
        }
        Player.Step(1f);
        Pop_MoreGame more = pops.OpenWindow<Pop_MoreGame>(PopWindowName.Pop_MoreGame);
        Pop_Setting setting = pops.OpenWindow<Pop_Setting>(PopWindowName.Pop_Setting);
        // Pop_Setting, opened while Pop_MoreGame is up, waits behind it; closing the waiting one
        // leaves Pop_MoreGame open with a count of 1.
        pops.CloseWindow(PopWindowName.Pop_Setting);
        Player.Step(1f);
        Assert.True(more.IsOpen);
        Assert.False(setting.IsOpen);
        Assert.Equal(1, pops.openPopWindowCount);
        more.Close();
        Player.Step(1f);
        Assert.Equal(0, pops.openPopWindowCount);
    }
}
