/*
 * Drives the menu scene, scene 0, through the Play helpers and checks what it stores in
 * PlayerPrefs and shows on screen. Each test starts from Open(0), which empties PlayerPrefs and
 * runs one frame, so each test begins from the first-launch state. The commands are sent to the
 * host in order, and assertions read components found by object name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void FirstLaunchStoresTheFlagsAndShowsThem()
    {
        Open(0);
        Assert.Equal("true", PlayerPrefs.GetString("music"));
        Assert.Equal("true", PlayerPrefs.GetString("sound"));
        Assert.Equal("true", PlayerPrefs.GetString("FirstHelp"));
        Assert.Equal("MusicOn", Shown<Image>("MusicButton").sprite.name);
        Assert.Equal("SoundOn", Shown<Image>("SoundButton").sprite.name);
        Assert.True(Shown<AudioSource>("Menu").isPlaying);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // Reopening through Host.Open rather than Open keeps these "false" flags, because Open
        // would delete all PlayerPrefs; the frame after it lets the scene read them.
        PlayerPrefs.SetString("music", "false");
        PlayerPrefs.SetString("sound", "false");
        Host.Open(0);
        Run("run 1");
        Assert.Equal("MusicOff", Shown<Image>("MusicButton").sprite.name);
        Assert.Equal("SoundOff", Shown<Image>("SoundButton").sprite.name);
        Assert.False(Shown<AudioSource>("Menu").isPlaying);
    }

    [Fact]
    public void SettingsPopupOpensAndClosesWithAClick()
    {
        Open(0);
        Run("click MenuScript.OpenSetting");
        Assert.Equal("SettingsMenuAnim", Shown<Animation>("SettingsPopup").clip);
        // GameObject.Find skips inactive objects, so null here means the Play object is hidden
        // while the popup is open.
        Assert.Null(GameObject.Find("Play"));
        Run("click MenuScript.CloseSettings");
        Assert.Null(GameObject.Find("SettingsPopup"));
        Assert.NotNull(GameObject.Find("Play"));
        // The open click and the close click each play Title2Sound once.
        Assert.Equal(2, Shown<AudioSource>("Title2Sound").plays);
    }

    [Fact]
    public void MusicTogglesFlagSpriteAndMenuMusic()
    {
        Open(0);
        Run("click MenuScript.Music");
        Assert.Equal("false", PlayerPrefs.GetString("music"));
        Assert.Equal("MusicOff", Shown<Image>("MusicButton").sprite.name);
        Assert.False(Shown<AudioSource>("Menu").isPlaying);
        Run("click MenuScript.Music");
        Assert.Equal("true", PlayerPrefs.GetString("music"));
        Assert.Equal("MusicOn", Shown<Image>("MusicButton").sprite.name);
        Assert.True(Shown<AudioSource>("Menu").isPlaying);
    }

    [Fact]
    public void SoundToggleSilencesTheClicks()
    {
        Open(0);
        Run("click MenuScript.Sound");
        Assert.Equal("false", PlayerPrefs.GetString("sound"));
        Assert.Equal("SoundOff", Shown<Image>("SoundButton").sprite.name);
        Run("click MenuScript.OpenSetting");
        // Only one play is counted: the OpenSetting click, made after sound was turned off, adds
        // none.
        Assert.Equal(1, Shown<AudioSource>("Title2Sound").plays);
        Run("click MenuScript.Sound");
        Assert.Equal("SoundOn", Shown<Image>("SoundButton").sprite.name);
    }

    [Fact]
    public void PlayLoadsTheGameSceneThroughTheLoadingScreen()
    {
        Open(0);
        Run("click MenuScript.LoadGameScene");
        // Starting the load hides the menu objects at once, before the loading screen finishes.
        Assert.Null(GameObject.Find("MenuObjects"));
        Assert.Null(GameObject.Find("Plane001"));
        Slider slider = Shown<Slider>("LoadingScreen");
        // Two frames bring the slider to 0.6, within three digits; one more reaches 1 with level 1
        // loaded.
        Run("run 2");
        Assert.Equal(0.6f, slider.value, 3);
        Run("run 1");
        Assert.Equal(1, slider.value);
        Assert.Equal(1, Application.loadedLevel);
        Run("run 1");
        // One frame after loading, the default JustMovement rider has speed 15, within one
        // decimal.
        Assert.Equal(15, Rider.GetComponent<JustMovement>().speed, 1);
    }
}
