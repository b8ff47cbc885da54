/*
 * Builds the game's two scenes in code, each as an Engine scene builder. MainMenuScene makes the
 * menu objects and binds button, toggle and slider events to MainMenu, AudioMainMenu and Options
 * methods. GameScene makes the hero, tree, seasons, wind, HUD, arrows and touch buttons and sets
 * the fields their scripts read. Engine.Load runs a builder with loading set, so AddComponent
 * sends no Awake and every value assigned here is in place before Awake runs on the finished
 * scene. Objects passed through AsPrefab leave the scene and get no Awake; they serve as templates
 * for Object.Instantiate.
 */
using Assets.Sources;
using Assets.Sources.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code on the engine stand-in: the objects, components and
/// values that the scripts look up or bind. Art and sound are named placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the strings passed to Engine.Load; registering a name a second
        // time replaces its builder.
        Engine.Register("scene_mainMenu", MainMenuScene);
        Engine.Register("scene_1", GameScene);
    }

    static void MainMenuScene()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<UnityEngine.Camera>();
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = new AudioClip { name = "menu" };
        var audio = camera.AddComponent<AudioMainMenu>();
        var menu = Make("MainMenu").AddComponent<MainMenu>();

        // Only this panel starts shown. The other canvases start with Canvas disabled, so
        // Commands.Shown rejects clicks on their buttons until their Canvas is enabled.
        var main = Panel("Canvas", null, true);
        MakeButton("Button_Play", main, menu.ShowPlayModes);
        MakeButton("Button_Options", main, menu.ShowOptionsMenu);
        MakeButton("Button_About", main, menu.ShowAbout);
        MakeButton("Button_Leaderboard", main, menu.ShowLeaderboard);
        MakeButton("Button_Exit", main, menu.ExitGame);
        Make("Text_User", main).AddComponent<Text>();
        Make("Toggle_Lang", main).AddComponent<Toggle>().onValueChanged.AddListener(menu.ChangeLang);

        var playMode = Panel("Canvas_PlayMode", null, false);
        Make("Text_Survival", playMode).AddComponent<Text>();
        Make("Text_Story", playMode).AddComponent<Text>();
        MakeButton("Button_Survival", playMode, menu.StartSurvivalGame);
        MakeButton("Button_Story", playMode, menu.ShowStoryMode);
        MakeButton("Button_PlayModeBack", playMode, menu.ReturnToMainMenuFromGameMode);

        var storyMode = Panel("Canvas_StoryMode", null, false);
        MakeButton("Button_StoryStart", storyMode, menu.StartStoryGame);
        MakeButton("Button_StoryBack", storyMode, menu.ReturnToPlayMode);

        var about = Panel("Canvas_About", null, false);
        foreach (var name in new[] { "Development", "Zenvenia", "MusicGrap", "Gallazo" })
            Make("Text_AboutUs_" + name, about).AddComponent<Text>();
        MakeButton("Button_AboutBack", about, menu.HideAbout);

        // Passing audio binds the music slider to AudioMainMenu.GetVolumeFromSave as well as to
        // Options; the pause menu's options panel passes null and gets only the Options handler.
        MakeButton("Button_OptionsBack", OptionsPanel(null, audio), menu.ReturnToMainMenu);
        Make("Main_menu _empty");
        // A zero scale makes Commands.Shown treat Loading and anything under it as hidden.
        Make("Loading").transform.localScale = new Vector3();
    }

    static void GameScene()
    {
        var global = Make("Global").AddComponent<Global>();
        global.gameObject.AddComponent<AudioSource>();
        global.LevelUpSong = Sound("levelUp");
        global.GameOverSong = Sound("gameOver");
        global.ParticleSystemRain = Make("Rain").AddComponent<ParticleSystem>();
        global.ParticleSystemSnow = Make("Snow").AddComponent<ParticleSystem>();
        // PauseUI returns a prefab outside the scene. Its button listeners target the prefab's
        // UnityUI, and Object.Clone remaps such listener targets to the clone's components.
        global.UnityUI = PauseUI();

        var camera = Make("Main Camera");
        // ScreenToWorldPoint keeps this z of -10. An x and y of 0 put world (0, 0) at the screen
        // centre.
        camera.transform.position = new Vector3(0, 0, -10);
        var engineCamera = camera.AddComponent<UnityEngine.Camera>();
        var cameraScript = camera.AddComponent<Camera>();

        var buttons = Make("MobileButtons");
        // TouchUI must be on MobileButtons before the TouchButton calls below, because each of
        // them reads it from its parent.
        var touchUI = buttons.AddComponent<TouchUI>();
        touchUI.camera = cameraScript;
        touchUI.ButtonColorNormal = new Color(1, 1, 1, 0.5f);
        touchUI.ButtonColorPress = new Color(1, 1, 1, 1);
        // Positions are world units under the default orthographicSize 5. With screen 1600 1000,
        // one pixel is 5 / 500 = 0.01 units and the centre is pixel (800, 500), so Button_Left's
        // centre is at pixel (800 - 750, 500 - 400) = (50, 100).
        TouchButton<TouchButtonLeft>("Button_Left", buttons, -7.5f, -4);
        TouchButton<TouchButtonRight>("Button_Right", buttons, -5.5f, -4);
        TouchButton<TouchButtonSpace>("Button_Space", buttons, 7, -4);
        TouchButton<TouchButtonPause>("Button_Pause", buttons, 8, 4);

        // This box is built in the scene and then pulled out by AsPrefab as the hero's BoxPrefab,
        // so it never gets Awake itself. Its trigger collider and Box tag carry over to every
        // clone.
        var box = Make("BoxC1L1");
        box.tag = "Box";
        box.AddComponent<BoxC1L1>();
        box.AddComponent<BoxCollider2D>().isTrigger = true;

        // Hero starts at world (-6, -2), between bob at x -7 and the Box-tagged object at x -4.
        var hero = Make("Hero", null, -6, -2).AddComponent<HeroC1L1>();
        hero.Lives = 50;
        var heroAnimator = hero.gameObject.AddComponent<Animator>();
        hero.gameObject.AddComponent<AudioSource>();
        hero.gameObject.AddComponent<Rigidbody2D>();
        hero.gameObject.AddComponent<BoxCollider2D>();
        hero.BoxPrefab = box.AsPrefab();
        hero.MainCamera = engineCamera;
        hero.GoodAppleSong = Sound("goodApple");
        hero.BadAppleSong = Sound("badApple");
        hero.HitAppleTreeSong = Sound("hitAppleTree");
        hero.VictorySong = Sound("victory");
        // Green, yellow, orange and red, assigned to the fields named for 100, 50, 25 and 10
        // percent.
        hero.Color100Percent = new Color(0, 1, 0);
        hero.Color50Percent = new Color(1, 1, 0);
        hero.Color25Percent = new Color(1, 0.5f, 0);
        hero.Color10Percent = new Color(1, 0, 0);
        // Each clip starts when its bool turns true or its trigger is set, and sends its message
        // to every component on Hero once its length has passed in scaled game time. For example,
        // isVictory sends Victory about 120 frames after it starts at 60 frames a second, and it
        // never finishes while timeScale is 0.
        AnimationEvent(heroAnimator, "isSitingDown", 0.5f, "SitDownComplete");
        AnimationEvent(heroAnimator, "isStandingUp", 0.5f, "StandUpComplete");
        AnimationEvent(heroAnimator, "isHiting", 0.5f, "HitCompleted");
        AnimationEvent(heroAnimator, "isDieting", 0.5f, "DieCompleted");
        AnimationEvent(heroAnimator, "isVictory", 2f, "Victory");

        Make("bob", null, -7, -2);
        // A second Box-tagged object at (-4, -2.5), with a solid rather than a trigger collider.
        var groundBox = Make("Box", null, -4, -2.5f);
        groundBox.tag = "Box";
        groundBox.AddComponent<BoxCollider2D>();
        var ground = Make("Ground", null, 0, -4);
        ground.AddComponent<DieApple>();
        // The 20 by 1 trigger is centred at (0, -4), spanning x -10 to 10, on the object that
        // carries DieApple.
        Trigger(ground, 20, 1);

        var tree = Make("AppleTree", null, 3, 0).AddComponent<AppleTree>();
        tree.MinX = 1.5f;
        tree.MaxX = 4.5f;
        tree.MinY = 2.5f;
        tree.MaxY = 4;
        tree.MinDelay = 0.3f;
        tree.MaxDelay = 0.8f;
        // With two layers, layer 1 exists for GetLayerWeight and SetLayerWeight; its weight reads
        // 0 until it is set.
        tree.gameObject.AddComponent<Animator>().layerCount = 2;
        Trigger(tree.gameObject, 4, 6);
        // Apples get an Apple script and a trigger collider; leaves get no script, only a
        // Rigidbody2D and a solid collider.
        tree.AppleGood = Falling("AppleGood", true);
        tree.AppleBad = Falling("AppleBad", true);
        tree.LeafSpring = Falling("LeafSpring", false);
        tree.LeafSummer = Falling("LeafSummer", false);
        tree.LeafAutumn = Falling("LeafAutumn", false);
        tree.LeafWinter = Falling("LeafWinter", false);

        var seasons = Make("Seasons").AddComponent<Seasons>();
        // The clip below overwrites this with its progress. Triggering NewSeasson sets it to 0 at
        // once, 0.5 after 1 s of game time and 1 at 2 s, when IsSeasonHasCome turns true.
        seasons.AlphaPreSeasson = 1;
        seasons.gameObject.AddComponent<Animator>().AddClip("NewSeasson", 2, (a, progress) =>
        {
            seasons.Alpha = seasons.AlphaPreSeasson = progress;
            seasons.IsSeasonHasCome = progress >= 1;
        });
        // One AudioSource per season, added in spring-to-winter order, so
        // GetComponents<AudioSource> returns them in that order.
        foreach (var name in new[] { "spring", "summer", "autumn", "winter" })
            seasons.gameObject.AddComponent<AudioSource>().clip = Sound(name);
        foreach (var name in new[] { "Spring", "Summer", "Autumn", "Winter" })
        {
            var scenery = Make("Scenery_" + name);
            scenery.tag = name;
            // Each scenery carries its season name as its tag, and only Scenery_Spring starts with
            // its renderer on.
            scenery.AddComponent<SpriteRenderer>().enabled = name == "Spring";
        }

        var wind = Make("Wind").AddComponent<Wind>();
        // The 30 by 20 trigger is centred at the origin, covering x -15 to 15 and y -10 to 10; the
        // WindZone is a child of Wind.
        Trigger(wind.gameObject, 30, 20);
        Make("WindZone", wind.gameObject).AddComponent<WindZone>();

        Make("Text_Score2", null, 7, 4).AddComponent<TextMesh>();
        var level = Make("Text3d_Level");
        level.AddComponent<Text3dLevel>();
        // The level text starts with its renderer off. Setting isShow plays a 1.5 s clip that then
        // sends Hide.
        level.AddComponent<MeshRenderer>().enabled = false;
        level.AddComponent<TextMesh>();
        AnimationEvent(level.AddComponent<Animator>(), "isShow", 1.5f, "Hide");
        var lifeBar = Make("LifeBar", null, -6, 4).AddComponent<LifeBar>();
        // front and back are children, so they follow LifeBar at (-6, 4).
        lifeBar.front = Make("front", lifeBar.gameObject);
        lifeBar.front.AddComponent<SpriteRenderer>();
        lifeBar.back = Make("back", lifeBar.gameObject);
        lifeBar.back.AddComponent<SpriteRenderer>();
        Make("Blank_Black").AddComponent<SpriteRenderer>().enabled = false;
        var background = Make("BackgroundSound");
        background.AddComponent<AudioSource>();
        background.AddComponent<BackgroundSound>().Song = Sound("birds");
        Make("FPS").AddComponent<FPS>();

        var wizard = Make("ArrowWizard").AddComponent<ArrowWizard>();
        var arrows = new GameObject[6];
        for (var i = 0; i < 6; i++)
        {
            // Arrow1 to Arrow6 are ArrowWizard's children, all at local (-5, -2) except Arrow3 (i
            // = 2) at (-1, -2). Only Arrow1's renderer starts on.
            arrows[i] = Make("Arrow" + (i + 1), wizard.gameObject, i == 2 ? -1 : -5, -2);
            arrows[i].AddComponent<SpriteRenderer>().enabled = i == 0;
        }
        // Only Arrow1 and Arrow3 get an Arrow script and a 1 by 1 trigger, and Arrow3's trigger
        // starts disabled.
        arrows[0].AddComponent<Arrow>().ArrowNumber = ArrowWizard.ArrowType.A1;
        Trigger(arrows[0], 1, 1);
        arrows[2].AddComponent<Arrow>().ArrowNumber = ArrowWizard.ArrowType.A3;
        Trigger(arrows[2], 1, 1).enabled = false;
        wizard.Arrow1 = arrows[0];
        wizard.Arrow2 = arrows[1];
        wizard.Arrow3 = arrows[2];
        wizard.Arrow4 = arrows[3];
        wizard.Arrow5 = arrows[4];
        wizard.Arrow6 = arrows[5];
    }

    /// <summary>The pause UI prefab: pause, game-over, options and levels panels.</summary>
    static GameObject PauseUI()
    {
        var root = Make("UnityUI");
        var ui = root.AddComponent<UnityUI>();
        // Canvas_Pause is the only panel shown inside the prefab, so a clone opens on the pause
        // panel; game over, options and levels start hidden.
        var pause = Panel("Canvas_Pause", root, true);
        MakeButton("Button_Resume", pause, ui.ResumeGame);
        MakeButton("Button_PauseOptions", pause, ui.ShowOptionsMenu);
        MakeButton("Button_Restart", pause, ui.RestartGame);
        MakeButton("Button_MainMenu", pause, ui.BackToMainMenu);
        MakeButton("Button_Levels", pause, ui.ShowLevels);
        var gameOver = Panel("Canvas_GameOver", root, false);
        Make("Text_YourScore", gameOver).AddComponent<Text>();
        MakeButton("Button_GameOverRestart", gameOver, ui.RestartGame);
        MakeButton("Button_GameOverMenu", gameOver, ui.BackToMainMenu);
        MakeButton("Button_OptionsBack", OptionsPanel(root, null), ui.ReturnToPauseMenu);
        var levels = Panel("Canvas_Levels", root, false);
        levels.AddComponent<LevelButtonController>().GrayLeaf = new Sprite { name = "GrayLeaf" };
        // Twenty buttons, Button_Level1 to Button_Level20, each with a Leaf image and a child Text
        // holding its number. None of them gets a click listener here.
        for (var i = 1; i <= 20; i++)
        {
            var button = Make("Button_Level" + i, levels);
            button.tag = "ButtonLevel";
            button.AddComponent<Button>();
            button.AddComponent<Image>().sprite = new Sprite { name = "Leaf" };
            Make("Text", button).AddComponent<Text>().text = i.ToString();
        }
        // Removes the whole tree from the scene before returning it, so only clones made later
        // enter play.
        return root.AsPrefab();
    }

    static GameObject OptionsPanel(GameObject parent, AudioMainMenu menuMusic)
    {
        // Both scenes build this panel hidden; the caller wires its back button.
        var panel = Panel("Canvas_Options", parent, false);
        var options = panel.AddComponent<Options>();
        var music = Make("Slider_Music", panel).AddComponent<Slider>();
        music.onValueChanged.AddListener(options.ChangeVolumeMusic);
        if (menuMusic != null) music.onValueChanged.AddListener(menuMusic.GetVolumeFromSave);
        Make("Slider_SFX", panel).AddComponent<Slider>().onValueChanged.AddListener(options.ChangeVolumeSFX);
        Make("Text_Music", panel).AddComponent<Text>();
        Make("Text_SFX", panel).AddComponent<Text>();
        // Each toggle gets its Options handler and a child named Text.
        foreach (var (name, handler) in new (string, UnityAction)[] { ("Toggle_Vibrate", options.ChangeIsVibrate), ("Toggle_Particles", options.ChangeIsparticles) })
        {
            var toggle = Make(name, panel).AddComponent<Toggle>();
            toggle.onValueChanged.AddListener(handler);
            Make("Text", toggle.gameObject).AddComponent<Text>();
        }
        return panel;
    }

    /// <summary>
    /// New objects join the loaded scene at once. The parent is set before localPosition, so x and
    /// y are relative to the parent and are scaled by its lossy scale.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool shown)
    {
        var panel = Make(name, parent);
        // A panel's visibility is only Canvas.enabled, which Commands.Shown checks on the object
        // and on its parents.
        panel.AddComponent<Canvas>().enabled = shown;
        return panel;
    }

    static void MakeButton(string name, GameObject parent, UnityAction onClick) =>
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);

    static void TouchButton<T>(string name, GameObject parent, float x, float y) where T : TouchButtons
    {
        var button = Make(name, parent, x, y);
        button.tag = "UITouchButtons";
        button.layer = 5;
        // The parent must already carry a TouchUI, or MobileButtons is left null.
        button.AddComponent<T>().MobileButtons = parent.GetComponent<TouchUI>();
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
    }

    static BoxCollider2D Trigger(GameObject go, float width, float height)
    {
        // The collider is returned so that a caller can change it further, as is done to disable
        // Arrow3's.
        var collider = go.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(width, height);
        return collider;
    }

    /// <summary>An apple or leaf prefab.</summary>
    static GameObject Falling(string name, bool apple)
    {
        var go = Make(name);
        if (apple) go.AddComponent<Apple>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = apple;
        return go.AsPrefab();
    }

    /// <summary>
    /// The action runs on every advance, but the message goes out only once, when progress reaches
    /// 1, because the Animator stops the clip at that point. SendMessage reaches every component on
    /// the animator's object.
    /// </summary>
    static void AnimationEvent(Animator animator, string parameter, float length, string message) =>
        animator.AddClip(parameter, length, (a, progress) => { if (progress >= 1) a.SendMessage(message); });

    /// <summary>
    /// Each call makes a new clip, so two sounds with the same name are still distinct objects.
    /// </summary>
    static AudioClip Sound(string name) => new AudioClip { name = name };
}
