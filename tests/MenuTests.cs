/*
 * Each test drives the main menu scene through GameTest's Menu helper and text commands, then
 * reads scene objects and PlayerPrefs to check labels, panels, music, saved options and sign-in.
 * Every test starts from GameTest's fresh prefs file and signed-in player, so a value written with
 * PlayerPrefs before Menu() is the only saved state the scene can find. Calling Menu() a second
 * time reloads the scene, which checks that a choice survives the reload through the prefs file.
 */
using Assets.Sources;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartsWithLabelsMusicAndPlayer()
    {
        // Written before the scene loads, so the 0.4 asserted on the camera's AudioSource has to
        // come from the saved value.
        PlayerPrefs.SetFloat(Options.MUSIC_VOLUME, 0.4f);
        Menu();
        Assert.Equal("Survival", Get<Text>("Text_Survival").text);
        Assert.Equal("Music and graphics", Get<Text>("Text_AboutUs_MusicGrap").text);
        Assert.Equal("Alice", Get<Text>("Text_User").text);
        var music = Get<AudioSource>("Main Camera");
        Assert.True(music.isPlaying);
        Assert.Equal(0.4f, music.volume);
    }

    [Fact]
    public void WithNoPlayerSignInFails()
    {
        System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
        Menu();
        Assert.Contains("not Authenticate", Output.ToString());
        Assert.Null(Get<Text>("Text_User").text);
        Run("click Button_Leaderboard");
        Assert.DoesNotContain("Leaderboard", Output.ToString());
    }

    [Fact]
    public void ButtonsAndEscapeSwitchPanels()
    {
        Menu();
        Run("click Button_Play");
        Assert.True(Shown("Canvas_PlayMode"));
        Assert.False(Shown("Canvas"));
        Run("click Button_Story");
        Assert.True(Shown("Canvas_StoryMode"));
        // Escape goes back one panel, from story mode to play mode, rather than to the main
        // canvas.
        Run("key Escape");
        Assert.True(Shown("Canvas_PlayMode"));
        Assert.False(Shown("Canvas_StoryMode"));
        Run("click Button_PlayModeBack", "click Button_About");
        Assert.True(Shown("Canvas_About"));
        Run("click Button_AboutBack", "click Button_Options");
        Assert.True(Shown("Canvas_Options"));
        Run("key Escape");
        Assert.True(Shown("Canvas"));
        Assert.False(Shown("Canvas_Options"));
        // Escape on a sub-panel only returns to the main canvas; a second Escape on the main
        // canvas sets HasQuit.
        Assert.False(Engine.HasQuit);
        Run("key Escape");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LanguageToggleSwitchesLabelsAndIsSaved()
    {
        Menu();
        // Setting the toggle fires its listeners, which relabel the menu at once and save the
        // language as 1; turning it off saves 0.
        Run("set Toggle_Lang true");
        Assert.Equal("Выживание", Get<Text>("Text_Survival").text);
        Assert.Equal("История", Get<Text>("Text_Story").text);
        Assert.Equal(1, PlayerPrefs.GetInt(Options.LANGUAGE));
        // After the reload the toggle comes back on and the labels come up translated without
        // being set again.
        Menu();
        Assert.True(Get<Toggle>("Toggle_Lang").isOn);
        Assert.Equal("Разработка", Get<Text>("Text_AboutUs_Development").text);
        Run("click Button_Options");
        Assert.Equal("Музыка", Get<Text>("Text_Music").text);
        Run("set Toggle_Lang false");
        Assert.Equal("Development", Get<Text>("Text_AboutUs_Development").text);
        Assert.Equal(0, PlayerPrefs.GetInt(Options.LANGUAGE));
    }

    [Fact]
    public void OptionsAreSavedAndShownAgain()
    {
        Menu();
        // Defaults read from an empty prefs file: the music slider at 1 and vibration on.
        Assert.Equal(1f, Get<Slider>("Slider_Music").value);
        Assert.True(Get<Toggle>("Toggle_Vibrate").isOn);
        Run("click Button_Options", "set Slider_Music 0.3", "set Slider_SFX 0.6", "set Toggle_Vibrate false", "set Toggle_Particles false");
        Assert.Equal(0.3f, Get<AudioSource>("Main Camera").volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat(Options.SFX_VOLUME));
        // A default of 1 is passed so that the assert fails if nothing was saved, which a default
        // of 0 would hide.
        Assert.Equal(0, PlayerPrefs.GetInt(Options.VIBRATION, 1));
        Assert.Equal(0, PlayerPrefs.GetInt(Options.PARTICLES, 1));
        Menu();
        Run("click Button_Options");
        Assert.Equal(0.3f, Get<Slider>("Slider_Music").value);
        Assert.Equal(0.6f, Get<Slider>("Slider_SFX").value);
        Assert.False(Get<Toggle>("Toggle_Vibrate").isOn);
        Assert.False(Get<Toggle>("Toggle_Particles").isOn);
        Assert.Equal("Vibration", GameObject.Find("Toggle_Vibrate").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void CameraLetterboxesOtherScreens()
    {
        // Screen is static and shared with later tests, so the finally block puts the width back
        // to 1280 even when an assert fails.
        try
        {
            // At 2560 by 720 the screen is wider than 1280:720, so the camera keeps half the
            // width, centred: width 0.5, x 0.25.
            Screen.width = 2560;
            Menu();
            var rect = Get<UnityEngine.Camera>("Main Camera").rect;
            Assert.Equal((0.25f, 0f, 0.5f, 1f), (rect.x, rect.y, rect.width, rect.height));
            // At 720 by 720 the full width is kept and the height shrinks to 720/1280 = 0.5625,
            // centred at y = (1 - 0.5625) / 2 = 0.21875.
            Screen.width = 720;
            Menu();
            rect = Get<UnityEngine.Camera>("Main Camera").rect;
            Assert.Equal((0f, 1f), (rect.x, rect.width));
            Assert.Equal(0.5625f, rect.height, 4);
            Assert.Equal(0.21875f, rect.y, 4);
        }
        finally { Screen.width = 1280; }
    }

    /// <summary>
    /// A key with no entry gives the fallback text rather than null or an exception.
    /// </summary>
    [Fact]
    public void MissingEntryIsNotTranslated() =>
        Assert.Equal("Not been translated", Localization.Text("Game", "Missing"));
}
