/*
 * Tests for story mode, its level picker and the pause menu. Story games start from the menu
 * buttons or through Story(n), with LEVEL_PASSED set first so the picker's open and locked buttons
 * can be checked. Pause is reached by Escape, the on-screen pause touch or going to the
 * background. The tests check time scale, shown canvases, audio, saved progress and the scene
 * reached on leaving.
 */
using Assets.Sources;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryAndPauseTests : GameTest
{
    [Fact]
    public void StoryOpensLevelsAndAnOpenLevelStartsWithItsSeason()
    {
        // With 6 levels passed, level 7 is open and level 8 is a grey, non-interactable leaf.
        // Clicking level 8 keeps the picker up.
        PlayerPrefs.SetInt(Options.LEVEL_PASSED, 6);
        Menu();
        Run("click Button_Play", "click Button_Story", "click Button_StoryStart", "wait 0.2");
        Assert.True(Global.IsStoryMode);
        Assert.True(Shown("Canvas_Levels"));
        Assert.False(Shown("Canvas_Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("GrayLeaf", Get<Image>("Button_Level8").sprite.name);
        Assert.False(Get<Button>("Button_Level8").interactable);
        Assert.True(Get<Button>("Button_Level7").interactable);
        Run("click Button_Level8", "wait 0.1");
        Assert.True(Shown("Canvas_Levels"));
        Run("click Button_Level7", "wait 0.1");
        Assert.Equal(7, Global.Level);
        Assert.Null(GameObject.Find("Canvas_Levels"));
        Assert.Equal(1, Time.timeScale);
        // Level 7 starts in summer. Story mode leaves out bob, the tutorial arrows and the score
        // text.
        Assert.True(Get<SpriteRenderer>("Scenery_Summer").enabled);
        Assert.False(Get<SpriteRenderer>("Scenery_Spring").enabled);
        Assert.True(GameObject.Find("Seasons").GetComponents<AudioSource>()[1].isPlaying);
        Assert.Equal(Seasons.Season.Summer, Get<AppleTree>("AppleTree").Season);
        Assert.Null(GameObject.Find("bob"));
        Assert.Null(GameObject.Find("Arrow1"));
        Assert.Equal(new Vector3(), GameObject.Find("Text_Score2").transform.localScale);
    }

    [Fact]
    public void StoryVictorySavesTheLevelAndOpensTheLevels()
    {
        Story(1);
        // Victory makes the hero kinematic, zooms the camera below size 5 and stops the music. By
        // 1.5 s the camera size has reached 2.
        Run("key KeypadPlus");
        Assert.True(Hero.IsStartVictory);
        Assert.True(Hero.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(Get<UnityEngine.Camera>("Main Camera").orthographicSize < 5);
        Assert.Equal("victory", Hero.GetComponent<AudioSource>().clip.name);
        Assert.False(Get<AudioSource>("Seasons").isPlaying);
        Assert.Equal(new Vector3(), GameObject.Find("MobileButtons").transform.localScale);
        Run("wait 1.5");
        Assert.Equal(2f, Get<UnityEngine.Camera>("Main Camera").orthographicSize);
        // Progress is saved only after about 2.1 s, and the picker then opens level 2 but not
        // level 3.
        Assert.Equal(0, PlayerPrefs.GetInt(Options.LEVEL_PASSED));
        Run("wait 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt(Options.LEVEL_PASSED));
        Assert.True(Shown("Canvas_Levels"));
        Assert.True(Get<Button>("Button_Level2").interactable);
        Assert.False(Get<Button>("Button_Level3").interactable);
        Assert.DoesNotContain("final.avi", Output.ToString());
        Run("key Escape", "wait 0.1");
        Assert.Equal("scene_mainMenu", Engine.SceneName);
    }

    [Fact]
    public void LastLevelPlaysTheFinalMovie()
    {
        // Winning level 20 with 19 passed plays the final movie and saves 20 as passed.
        PlayerPrefs.SetInt(Options.LEVEL_PASSED, 19);
        Story(20);
        Assert.Equal(Seasons.Season.Winter, Get<AppleTree>("AppleTree").Season);
        Run("key KeypadPlus", "wait 2.1");
        Assert.Contains("Handheld: play movie final.avi", Output.ToString());
        Assert.Equal(20, PlayerPrefs.GetInt(Options.LEVEL_PASSED));
    }

    [Fact]
    public void EscapePausesAndResumeAppliesNewVolumes()
    {
        Survival();
        var music = Get<AudioSource>("Seasons");
        // Pause freezes time, lives and music, and it hides the mobile buttons.
        Run("wait 0.5", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Canvas_Pause"));
        Assert.True(Get<SpriteRenderer>("Blank_Black").enabled);
        Assert.Equal(new Vector3(), GameObject.Find("MobileButtons").transform.localScale);
        Assert.False(music.isPlaying);
        var lives = Hero.Lives;
        var time = music.time;
        Run("wait 1");
        Assert.Equal(lives, Hero.Lives);
        Run("click Button_PauseOptions");
        Assert.True(Shown("Canvas_Options"));
        Assert.False(Shown("Canvas_Pause"));
        // New slider values take effect on resume: music at 0.2, hero effects at 0.3. Music
        // resumes within 0.1 s of where it stopped.
        Run("set Slider_Music 0.2", "set Slider_SFX 0.3", "click Button_OptionsBack", "click Button_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Canvas_Pause"));
        Assert.False(Get<SpriteRenderer>("Blank_Black").enabled);
        Assert.True(music.isPlaying);
        Assert.Equal(0.2f, music.volume);
        Assert.Equal(0.3f, Hero.GetComponent<AudioSource>().volume);
        Assert.InRange(music.time, time, time + 0.1f);
        Run("key Escape", "key Escape", "wait 0.1");
        Assert.Equal("scene_mainMenu", Engine.SceneName);
    }

    [Fact]
    public void PauseButtonAndBackgroundPause()
    {
        Survival();
        // A touch at (1216, 648) opens pause, and survival pause hides the levels button.
        Run("touch 1216 648 Began", "wait 0.05");
        Assert.True(Shown("Canvas_Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0f, GameObject.Find("Button_Levels").transform.localScale.x);
        // Going to the background while playing pauses again. A second background must not add a
        // second pause canvas.
        Run("click Button_Resume", "background");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Canvas_Pause"));
        Run("background");
        Assert.Single(Engine.Live, g => g.name == "Canvas_Pause");
        Run("click Button_Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Canvas_Pause"));
        Run("key Escape", "click Button_MainMenu", "wait 0.1");
        Assert.Equal("scene_mainMenu", Engine.SceneName);
    }

    [Fact]
    public void PauseOptionsRereadParticlesAndVibration()
    {
        Survival();
        // Turning particles off removes the WindZone from the wind object and stops rain; both
        // Global flags follow the toggles.
        Run("key Escape", "click Button_PauseOptions", "set Toggle_Particles false", "set Toggle_Vibrate false", "click Button_OptionsBack");
        Assert.Null(Get<Wind>("Wind").GetComponentInChildren<WindZone>());
        Assert.False(Get<ParticleSystem>("Rain").enableEmission);
        Assert.False(Global.IsVibrate);
        Assert.False(Global.IsParticles);
        Run("click Button_PauseOptions", "set Toggle_Particles true", "click Button_OptionsBack");
        Assert.NotNull(GameObject.Find("Wind").GetComponent<WindZone>());
        Assert.True(Get<ParticleSystem>("Rain").enableEmission);
    }

    [Fact]
    public void StoryPauseShowsTheLevels()
    {
        Story(1);
        Run("key Escape", "wait 0.05");
        // Story pause hides the score text, while survival pause hides the levels button instead.
        Assert.Equal(new Vector3(), GameObject.Find("Text_YourScore").transform.localScale);
        Run("click Button_Levels");
        Assert.True(Shown("Canvas_Levels"));
        Assert.False(Shown("Canvas_Pause"));
        Run("click Button_Level1", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Canvas_Levels"));
    }
}
