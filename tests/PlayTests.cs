/*
 * Play tests for survival games. Each test starts a survival game through the shared base, drives
 * it with text commands passed to Run (touches, keys, contacts, waits, clicks), then checks scene
 * objects, the hero, Global state, Output and PlayerPrefs. Preferences a test depends on are
 * written before Survival() is called, so the started game sees them. Positions, lives and timings
 * advance with frame time, so they are checked with ranges or decimal precision rather than exact
 * values.
 */
using System.Linq;
using Assets.Sources;
using Assets.Sources.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void SurvivalStartsAtLevelOne()
    {
        Survival();
        Assert.Equal("scene_1", Engine.SceneName);
        Assert.False(Global.IsStoryMode);
        Assert.Equal(1, Global.Level);
        // A unit scale on the second score text keeps the score visible in survival; the story
        // test expects a zero scale here.
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("Text_Score2").transform.localScale);
        Assert.NotNull(GameObject.Find("bob"));
        Assert.True(Get<ParticleSystem>("Rain").enableEmission);
        Assert.True(Get<AudioSource>("Seasons").isPlaying);
    }

    [Fact]
    public void TouchButtonsMoveAndTurnTheHero()
    {
        Survival();
        // A touch at x 244 acts as the right button, giving speed +4 and facing scale +1; x 100
        // acts as the left button and gives the negative of both.
        Run("touch 244 72 Began");
        Assert.Equal(4f, Hero.Velocity.x);
        Assert.Equal(1f, Hero.transform.localScale.x);
        Run("touch 100 72 Began");
        var x = Hero.transform.position.x;
        Run("wait 0.5");
        Assert.Equal(-4f, Hero.Velocity.x);
        Assert.Equal(-1f, Hero.transform.localScale.x);
        // At speed 4 for 0.5 s the hero covers about 2 units; the 1.9 to 2.2 range leaves room for
        // frame timing.
        Assert.InRange(x - Hero.transform.position.x, 1.9f, 2.2f);
        Run("touch 100 72 Ended", "wait 0.2");
        Assert.Equal(0f, Hero.Velocity.x);
        // At 100 frames a second, every other frame has no physics step; each lift is still seen.
        Application.targetFrameRate = 100;
        var button = Get<SpriteRenderer>("Button_Left");
        // Both a press and lift in one run and a lift 0.01 s later must end with the left button's
        // alpha back at 0.5.
        Run("touch 100 72 Began", "touch 100 72 Ended");
        Assert.Equal(0.5f, button.color.a);
        Run("touch 100 72 Began", "wait 0.01", "touch 100 72 Ended");
        Assert.Equal(0.5f, button.color.a);
    }

    [Fact]
    public void HittingNeedsTheBoxWhichIsPickedUpWhenStandingUp()
    {
        Survival();
        // With the near-tree flag set but no box carried, Space drops no apples.
        Hero.IsAroundAppleTree = true;
        Run("key Space", "wait 1");
        Assert.Empty(Named("Apple"));
        // Key S alone does not create the box clone. TakeBox() then parents it to the hero,
        // removes the scene's Box and disallows sitting down.
        Run("key S", "wait 1.2");
        Assert.Null(GameObject.Find("BoxC1L1(Clone)"));
        TakeBox();
        var box = GameObject.Find("BoxC1L1(Clone)");
        Assert.Equal(Hero.transform, box.transform.parent);
        Assert.Null(GameObject.Find("Box"));
        Assert.False(Hero.IsAllowedSitDown);
        // Once the box is carried, the same Space press does bring apples down.
        Run("key Space", "wait 0.6");
        Assert.NotEmpty(Named("Apple"));
    }

    [Fact]
    public void HitTreeShakesAndDropsApplesForFiveSeconds()
    {
        Survival();
        TakeBox();
        // The box touching the tree sets the hero's tree flag; Space then starts the shake, which
        // sets animator layer 1 to weight 1 and spawns leaves and apples.
        Run("contact BoxC1L1(Clone) AppleTree", "key Space", "wait 0.55");
        var tree = Get<AppleTree>("AppleTree");
        Assert.True(Hero.IsAroundAppleTree);
        Assert.True(tree.IsActive);
        Assert.Equal(1f, tree.GetComponent<Animator>().GetLayerWeight(1));
        Assert.NotEmpty(Named("Leaf"));
        Assert.NotEmpty(Named("Apple"));
        // Whichever apple kind has spawned, a fresh copy at (3, 3) checks the fall: it starts
        // kinematic, drifts to x 2.9 after 0.3 s and is no longer kinematic 1.3 s after creation.
        var prefab = Named("AppleGood").Length > 0 ? tree.AppleGood : tree.AppleBad;
        var apple = (GameObject)Object.Instantiate(prefab, new Vector3(3, 3), Quaternion.identity);
        Assert.True(apple.GetComponent<Rigidbody2D>().isKinematic);
        Run("wait 0.3");
        Assert.Equal(2.9f, apple.transform.position.x, 3);
        Run("wait 1");
        Assert.False(apple.GetComponent<Rigidbody2D>().isKinematic);
        // About 5 s after the hit the tree goes inactive and layer 1 returns to 0. The apple count
        // holding over the next second shows no more apples are dropped.
        Run("wait 4");
        Assert.False(tree.IsActive);
        Assert.Equal(0f, tree.GetComponent<Animator>().GetLayerWeight(1));
        var count = Named("Apple").Length;
        Run("wait 1");
        Assert.Equal(count, Named("Apple").Length);
    }

    [Fact]
    public void BoxCatchesApplesAndGroundDestroysThem()
    {
        // Vibration is on, so the bad apple must write a vibrate line to Output.
        PlayerPrefs.SetInt(Options.VIBRATION, 1);
        Survival();
        TakeBox();
        var tree = Get<AppleTree>("AppleTree");
        Object.Instantiate(tree.AppleGood);
        // Lives start at 50 so each change is clear. A good apple adds 10 and 10 points, ending
        // just under 60 because lives keep draining. A bad apple then takes 20, ending just under
        // 40.
        Hero.Lives = 50;
        Run("contact BoxC1L1(Clone) AppleGood(Clone)");
        Assert.Empty(Named("AppleGood"));
        Assert.InRange(Hero.Lives, 59.9f, 60);
        Assert.Equal("10", Get<TextMesh>("Text_Score2").text);
        Object.Instantiate(tree.AppleBad);
        Run("contact BoxC1L1(Clone) AppleBad(Clone)");
        Assert.InRange(Hero.Lives, 39.9f, 40);
        Assert.Contains("Handheld: vibrate", Output.ToString());
        Object.Instantiate(tree.AppleGood);
        // With Space pressed first, the box does not catch the apple. The ground removes it 0.6 s
        // later instead.
        Run("key Space", "contact BoxC1L1(Clone) AppleGood(Clone)");
        Assert.Single(Named("AppleGood"));
        Run("wait 0.6", "contact Ground AppleGood(Clone)");
        Assert.Empty(Named("AppleGood"));
    }

    [Fact]
    public void BadAppleDoesNotVibrateWhenVibrationIsOff()
    {
        PlayerPrefs.SetInt(Options.VIBRATION, 0);
        Survival();
        TakeBox();
        Object.Instantiate(Get<AppleTree>("AppleTree").AppleBad);
        Run("contact BoxC1L1(Clone) AppleBad(Clone)");
        Assert.DoesNotContain("vibrate", Output.ToString());
    }

    [Fact]
    public void LivesDrainAndTheBarFollows()
    {
        Survival();
        var lives = Hero.Lives;
        // Lives drain about 0.6 a second. The bar's front scale x equals Lives / 100, for example
        // 0.5 at 50 lives.
        Run("wait 1");
        Assert.InRange(lives - Hero.Lives, 0.55f, 0.65f);
        var front = GameObject.Find("front");
        Assert.Equal(Hero.Lives / 100, front.transform.localScale.x, 4);
        Assert.Equal(Hero.Color50Percent, front.GetComponent<SpriteRenderer>().color);
        // At 20 lives the bar switches to the 25 percent colour and its local x moves into -1.75
        // to -1.7. Then 5 lives gives the 10 percent colour, and 70 gives the full colour.
        Hero.Lives = 20;
        Run("wait 0.05");
        Assert.Equal(Hero.Color25Percent, front.GetComponent<SpriteRenderer>().color);
        Assert.InRange(front.transform.localPosition.x, -1.75f, -1.7f);
        Hero.Lives = 5;
        Run("wait 0.05");
        Assert.Equal(Hero.Color10Percent, front.GetComponent<SpriteRenderer>().color);
        Hero.Lives = 70;
        Run("wait 0.05");
        Assert.Equal(Hero.Color100Percent, front.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SurvivalLevelsUpAndSeasonsChange()
    {
        Survival();
        // KeypadPlus raises the level by one. Level 2 sets lives back to just under 50 and the
        // score to 2000, plays levelUp and shows the level label for less than 2 s.
        Run("key KeypadPlus");
        Assert.Equal(2, Global.Level);
        Assert.InRange(Hero.Lives, 49.9f, 50);
        Assert.Equal("Level 2", Get<TextMesh>("Text3d_Level").text);
        Assert.True(Get<MeshRenderer>("Text3d_Level").enabled);
        Assert.Equal("2000", Get<TextMesh>("Text_Score2").text);
        Assert.Equal("levelUp", Get<AudioSource>("Global").clip.name);
        Run("wait 2");
        Assert.False(Get<MeshRenderer>("Text3d_Level").enabled);
        Assert.InRange(Hero.Lives, 48, 49.5f);
        // Levels 5 to 9 are summer: the second music source plays, summer scenery replaces spring
        // and rain stops. Level 10 brings rain and the third source back. By level 15 the tree is
        // in winter and snow replaces rain.
        Run("key KeypadPlus", "key KeypadPlus", "key KeypadPlus", "wait 2.5");
        Assert.Equal(5, Global.Level);
        var music = GameObject.Find("Seasons").GetComponents<AudioSource>();
        Assert.Equal(new[] { false, true }, music.Take(2).Select(m => m.isPlaying));
        Assert.True(Get<SpriteRenderer>("Scenery_Summer").enabled);
        Assert.False(Get<SpriteRenderer>("Scenery_Spring").enabled);
        Assert.False(Get<ParticleSystem>("Rain").enableEmission);
        for (var i = 5; i < 10; i++) Run("key KeypadPlus");
        Assert.True(Get<ParticleSystem>("Rain").enableEmission);
        Assert.True(music[2].isPlaying);
        Run("wait 2.5");
        for (var i = 10; i < 15; i++) Run("key KeypadPlus");
        Assert.Equal(Seasons.Season.Winter, Get<AppleTree>("AppleTree").Season);
        Assert.True(Get<ParticleSystem>("Snow").enableEmission);
        Assert.False(Get<ParticleSystem>("Rain").enableEmission);
    }

    [Fact]
    public void ParticlesOffStopRainAndSnow()
    {
        PlayerPrefs.SetInt(Options.PARTICLES, 0);
        Survival();
        // With particles off in the preferences, climbing to level 15 leaves both rain and snow
        // off.
        for (var i = 1; i < 15; i++) Run("key KeypadPlus");
        Assert.False(Get<ParticleSystem>("Snow").enableEmission);
        Assert.False(Get<ParticleSystem>("Rain").enableEmission);
    }

    [Fact]
    public void GameOverShowsScoreAndRestartsOrLeaves()
    {
        Survival();
        // Plus then Minus gives a 2000 score and empty lives. The game-over canvas only appears
        // after 0.6 s.
        Run("key KeypadPlus", "key KeypadMinus");
        Assert.Equal(0f, Hero.Lives);
        Assert.Null(GameObject.Find("Canvas_GameOver"));
        Run("wait 0.6");
        Assert.True(Shown("Canvas_GameOver"));
        Assert.Equal("Your score 2000", Get<Text>("Text_YourScore").text);
        Assert.Equal(0f, GameObject.Find("Button_Levels").transform.localScale.x);
        Assert.Equal("gameOver", Get<AudioSource>("Global").clip.name);
        // Game over freezes time, and going to the background must not raise the pause canvas on
        // top of it.
        Assert.Equal(0, Time.timeScale);
        Run("background");
        Assert.False(Shown("Canvas_Pause"));
        // Restart returns time to 1, the level to 1 and lives to about 50.
        Run("click Button_GameOverRestart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Global.Level);
        Assert.InRange(Hero.Lives, 49, 50);
        Run("key KeypadMinus", "wait 0.6", "click Button_GameOverMenu", "wait 0.1");
        Assert.Equal("scene_mainMenu", Engine.SceneName);
    }

    [Fact]
    public void ScoreReachesTheMenusLeaderboard()
    {
        // The environment variable gives the player name printed beside the score; two level-ups
        // bring the score to 5000.
        System.Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "Bob");
        Survival();
        Run("key KeypadPlus", "key KeypadPlus", "key KeypadMinus", "wait 0.6", "click Button_GameOverMenu", "wait 0.1", "click Button_Leaderboard");
        Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER:", Output.ToString());
        Assert.Contains("  Bob 5000", Output.ToString());
    }

    [Fact]
    public void TutorialArrowsStepInOrder()
    {
        Survival();
        // The tutorial arrows must be taken in order. Arrow3's collider starts disabled, so an
        // early contact leaves it in place.
        Assert.False(Get<BoxCollider2D>("Arrow3").enabled);
        Run("contact Hero Arrow3");
        Assert.NotNull(GameObject.Find("Arrow3"));
        Run("contact Hero Arrow1");
        Assert.Null(GameObject.Find("Arrow1"));
        Assert.True(Get<SpriteRenderer>("Arrow2").enabled);
        // The hero cannot move while Arrow2 shows; a touch at x 1144 clears Arrow2 and allows
        // movement.
        Assert.False(Hero.IsAllowedMove);
        Run("touch 1144 72 Began");
        Assert.Null(GameObject.Find("Arrow2"));
        Assert.True(Get<SpriteRenderer>("Arrow3").enabled);
        Assert.True(Hero.IsAllowedMove);
        Run("contact Hero Arrow3");
        Assert.Null(GameObject.Find("Arrow3"));
        Assert.True(Get<SpriteRenderer>("Arrow4").enabled);
        Run("touch 1144 72 Began");
        Assert.Null(GameObject.Find("Arrow4"));
        Assert.True(Get<SpriteRenderer>("Arrow5").enabled && Get<SpriteRenderer>("Arrow6").enabled);
        // A right-button touch at x 244 clears both Arrow5 and Arrow6 together.
        Run("touch 244 72 Began");
        Assert.Null(GameObject.Find("Arrow5") ?? GameObject.Find("Arrow6"));
    }

    [Fact]
    public void WindPushesWhatIsInsideAndDestroysWhatLeaves()
    {
        Survival();
        var wind = Get<Wind>("Wind");
        var leaf = (GameObject)Object.Instantiate(Get<AppleTree>("AppleTree").LeafSpring, new Vector3(), Quaternion.identity);
        // After a second inside the wind, the leaf has moved to the side the force points to, and
        // its velocity is at least 0.9 of the force. Leaving the wind destroys it.
        Run("contact Wind LeafSpring(Clone)", "wait 1");
        Assert.NotEqual(0f, wind.Force.x);
        Assert.Equal(System.Math.Sign(wind.Force.x), System.Math.Sign(leaf.transform.position.x));
        Assert.True(leaf.GetComponent<Rigidbody2D>().velocity.x / wind.Force.x > 0.9f);
        Run("part Wind LeafSpring(Clone)");
        Assert.Null(GameObject.Find("LeafSpring(Clone)"));
    }

    [Fact]
    public void DebugKeyF1ForgetsPassedLevels()
    {
        // F1 sets the saved passed-level count back to 0, here from 7.
        PlayerPrefs.SetInt(Options.LEVEL_PASSED, 7);
        Survival();
        Run("key F1");
        Assert.Equal(0, PlayerPrefs.GetInt(Options.LEVEL_PASSED));
    }
}
