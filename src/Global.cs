/*
 * Controls the play scene. Start caches scene objects and reads saved options, and in story mode
 * it sets wind, season and rain or snow from the saved level. In endless mode NextLevel raises the
 * level and changes season at levels 5, 10 and 15. Pause, the level menu and game over each
 * instantiate the UnityUI prefab and find its canvases by name, while Resume destroys that copy. A
 * Time.timeScale of 0 is the shared sign of a stopped game, read by Escape handling and
 * OnApplicationPause.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Sources;
using UnityEngine.SocialPlatforms;

public class Global : MonoBehaviour
{
    /// <summary>
    /// Starts at 1; story mode replaces it with the saved level at Start.
    /// </summary>
    public int Level = 1;
    public AudioClip LevelUpSong;
    public AudioClip GameOverSong;

    public Vector2 WindForce;
    public Seasons.Season Season;
    public ParticleSystem ParticleSystemSnow;
    public ParticleSystem ParticleSystemRain;
    public bool IsVibrate;
    public bool IsParticles;
    public GameObject UnityUI;

    private GameObject unityUIInstance;

    private Wind wind;
    private GameObject mobileButtons;
    private GameObject canvasPause;
    private GameObject canvasGameOver;
    private GameObject canvasOptions;
    private GameObject canvasLevels;
    private TextMesh scoreText;
    /// <summary>
    /// Gets 10 times Level per AddScore plus Level times 1000 per endless level-up.
    /// </summary>
    private float score;
    private HeroC1L1 hero;
    private Text3dLevel text3dLevel;
    private Text textYourScore;
    private bool isGameOver;
    private AudioSource audioSource;
    private BackgroundSound backgroundSound;
    private Seasons seasons;
    private Seasons.Season season;
    private AppleTree appleTree;
    /// <summary>
    /// Rain starts wanted and snow not, so with particles on, the first emission setup shows rain
    /// before any level logic runs.
    /// </summary>
    private bool isNeedRain = true;
    private bool isNeedSnow;
    private SpriteRenderer blankBlack;
    private bool isStoryMode;
    private bool isNeedShowMenuLevels;


    public bool IsStoryMode
    {
        get
        {
            return isStoryMode;
        }
    }


    void Awake()
    {
        // Caps rendering at 45 frames per second before any Start runs.
        Application.targetFrameRate = 45;
    }

    // Use this for initialization
    void Start()
    {
        mobileButtons = GameObject.Find("MobileButtons");
        scoreText = GameObject.Find("Text_Score2").GetComponent<TextMesh>();
        hero = FindObjectOfType<HeroC1L1>();
        // Picks the Text3dLevel named exactly Text3d_Level, or null if none has that name.
        text3dLevel = FindObjectsOfType<Text3dLevel>().FirstOrDefault(x => x.name == "Text3d_Level");
        audioSource = this.gameObject.GetComponent<AudioSource>();
        wind = FindObjectOfType<Wind>();
        backgroundSound = FindObjectOfType<BackgroundSound>();

        audioSource.volume = PlayerPrefs.GetFloat(Options.SFX_VOLUME, 1);

        seasons = FindObjectOfType<Seasons>();
        appleTree = FindObjectOfType<AppleTree>();

        blankBlack = GameObject.Find("Blank_Black").GetComponent<SpriteRenderer>();

        // Runs before the story-mode block, so it uses the default weather flags; that block sets
        // emission again afterwards.
        InitIsParticlesAndIsVibrate();

        // Any non-zero stored int reads as true, and a missing key defaults to 0, which is false.
        isStoryMode = PlayerPrefs.GetInt(Options.IS_STORY_MODE, 0) == 0 ? false : true;
        isNeedShowMenuLevels = PlayerPrefs.GetInt(Options.IS_NEED_SHOW_LEVEL_MENU, 0) == 0 ? false : true;

        if (isStoryMode)
        {
            // A zero scale hides the score text without disabling it.
            scoreText.transform.localScale = new Vector3();
            WindForce = new Vector2(Random.Range(-0.5f, 0.5f), 0);
            wind.Force = WindForce;
            Level = PlayerPrefs.GetInt(Options.LEVEL, 1);
            seasons.ShowSeassonAndPlayMusicFromLevel(Level);

            // Level bands: 1-5 spring with rain at 100-199, 6-10 summer and clear, 11-15 autumn
            // with rain at 200-299, 16-20 winter with snow at 100-199, since int Random.Range
            // excludes its max. A level above 20 matches no band and keeps the defaults.
            if (Level <=5)
            {
                isNeedRain = true;
                ParticleSystemRain.emissionRate = Random.Range(100, 200);
                season = Seasons.Season.Spring;
                appleTree.Season = season;
            }
            else if (Level <= 10)
            {
                isNeedRain = false;
                isNeedSnow = false;
                season = Seasons.Season.Summer;
                appleTree.Season = season;
            }
            else if (Level <= 15)
            {
                isNeedRain = true;
                isNeedSnow = false;
                ParticleSystemRain.emissionRate = Random.Range(200, 300);
                season = Seasons.Season.Autumn;
                appleTree.Season = season;
            }
            else if (Level <= 20)
            {
                isNeedSnow = true;
                isNeedRain = false;
                ParticleSystemSnow.emissionRate = Random.Range(100, 200);
                season = Seasons.Season.Winter;
                appleTree.Season = season;
            }

            if (!IsParticles)
            {
                ParticleSystemRain.enableEmission = false;
                ParticleSystemSnow.enableEmission = false;
            }
            else
            {
                ParticleSystemRain.enableEmission = isNeedRain;
                ParticleSystemSnow.enableEmission = isNeedSnow;
            }
        }
        else
        {
            ParticleSystemRain.enableEmission = IsParticles;
        }

        if (isNeedShowMenuLevels)
        {
            // Opens the level menu on load when the saved flag asks for it.
            PauseAndShowLevels();
        }

        Debug.Log("level " + Level);
        Debug.Log("passed level " + PlayerPrefs.GetInt(Options.LEVEL_PASSED));
    }

    // Update is called once per frame
    void Update()
    {

        // Time.timeScale is 0 during pause, game over and the level menu, so Escape in any of them
        // loads the main menu; otherwise it pauses.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Time.timeScale.Equals(0))
                BackToMainMenu();
            else
                Pause();
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            // F1 resets the saved passed-level progress to 0.
            PlayerPrefs.SetInt(Options.LEVEL_PASSED, 0);
            Debug.Log("LEVEL_PASSED " + 0);
        }

    }

    public void Pause()
    {
        // InitUnityUi must come first because it creates the canvases and leaves Canvas_Pause
        // disabled, which the lines below turn on.
        InitUnityUi();
        Time.timeScale = 0;

        // Zero scale hides the mobile buttons; Resume restores scale 1.
        mobileButtons.transform.localScale = new Vector3();
        canvasPause.GetComponent<Canvas>().enabled = true;
        seasons.Pause();
        blankBlack.enabled = true;
    }

    public void PauseAndShowLevels()
    {
        InitUnityUi();
        Time.timeScale = 0;

        mobileButtons.transform.localScale = new Vector3();
        seasons.Pause();
        blankBlack.enabled = true;

        canvasPause.GetComponent<Canvas>().enabled = false;
        canvasLevels.GetComponent<Canvas>().enabled = true;
    }

    public void Resume()
    {
        Time.timeScale = 1;

        mobileButtons.transform.localScale = new Vector3(1f, 1f, 1f);
        canvasPause.GetComponent<Canvas>().enabled = false;
        seasons.Resume();
        // Volumes are reloaded from prefs on every resume: music through seasons, and SFX on this
        // source and the hero.
        SetMusicVolume();
        SetSFXVolume();
        blankBlack.enabled = false;

        DestroyUnityUi();
    }

    public void BackToMainMenu()
    {
        Application.LoadLevel("scene_mainMenu");
    }

    public void GameOver()
    {
        InitUnityUi();
        audioSource.clip = GameOverSong;
        audioSource.Play();
        blankBlack.enabled = true;

        mobileButtons.transform.localScale = new Vector3();
        // Hides the score text; the score then goes to the leaderboard only when a user is signed
        // in, truncated to long, and the callback ignores the result.
        scoreText.transform.localScale = new Vector3();
        //score
        if (Social.localUser.authenticated)
            Social.ReportScore((long)score, AportStory.GPGSIds.leaderboard_scores, (bool success) => { });

        Time.timeScale = 0;

        canvasGameOver.GetComponent<Canvas>().enabled = true;
        textYourScore.text = Localization.Text("Game", "YourScore") + " " + score.ToString();
        // Stops OnApplicationPause from pausing once the game is over.
        isGameOver = true;
        seasons.Pause();
    }

    public void RestartGame()
    {
        Time.timeScale = 1;
        Application.LoadLevel("scene_1");
    }

    public void AddScore()
    {
        // Each call adds 10 times Level, for example 30 points at level 3.
        score += 10 * Level;
        scoreText.text = score.ToString();
    }

    /// <summary>
    /// Story mode stores the highest passed level, plays the final movie at level 20 or above, then
    /// shows the level menu. Endless mode raises Level and rolls new wind, weather and bonus score.
    /// Both refill the hero to 50 lives.
    /// </summary>
    public void NextLevel()
    {
        if (isStoryMode)
        {
            var lvlPassed = PlayerPrefs.GetInt(Options.LEVEL_PASSED, 0);

            if (Level > lvlPassed)
            {
                // Only raises the stored value, so replaying an earlier level never lowers it.
                PlayerPrefs.SetInt(Options.LEVEL_PASSED, Level);
            }

            if (Level >= 20)
            {
                Debug.Log("final video");
                Handheld.PlayFullScreenMovie("final.avi", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
            }

            PauseAndShowLevels();
            hero.Lives = 50;
        }
        else
        {
            Level++;
            hero.Lives = 50;
            text3dLevel.Show(Level.ToString());
            // Each level gets a new horizontal wind force between -0.5 and 0.5 with no vertical
            // part.
            WindForce = new Vector2(Random.Range(-0.5f, 0.5f), 0);
            wind.Force = WindForce;
            audioSource.clip = LevelUpSong;
            audioSource.Play();

            // The season advances only on reaching levels 5, 10 and 15; the weather below follows
            // whatever season is current.
            if (Level == 5 || Level == 10 || Level == 15)
            {
                season = seasons.NewSessonBeginCome();
                appleTree.Season = season;
            }

            if (season == Seasons.Season.Winter)
            {
                isNeedSnow = true;
                ParticleSystemSnow.emissionRate = Random.Range(100, 200);
            }
            else
            {
                isNeedSnow = false;
            }

            if (season == Seasons.Season.Spring)
            {
                isNeedRain = true;
                ParticleSystemRain.emissionRate = Random.Range(100, 200);
            }
            else if (season == Seasons.Season.Autumn)
            {
                isNeedRain = true;
                // Endless autumn rain, 300-499, is heavier than story autumn's 200-299.
                ParticleSystemRain.emissionRate = Random.Range(300, 500);
            }
            else
            {
                isNeedRain = false;
            }

            // The bonus uses the new Level, so reaching level 6 adds 6000.
            score += Level * 1000;
            scoreText.text = score.ToString();

            if (!IsParticles)
            {
                ParticleSystemRain.enableEmission = false;
                ParticleSystemSnow.enableEmission = false;
            }
            else
            {
                ParticleSystemRain.enableEmission = isNeedRain;
                ParticleSystemSnow.enableEmission = isNeedSnow;
            }
        }
    }


    public void OnApplicationPause()
    {
        // Pauses only while play is running: not after game over, not when the level menu was
        // requested at load, not during the hero's victory, and not if already stopped.
        if (isGameOver || isNeedShowMenuLevels || hero.IsStartVictory || Time.timeScale.Equals(0))
        {
        }
        else
        {
            Pause();
        }
    }

    public void ReturnToPauseMenu()
    {
        canvasOptions.GetComponent<Canvas>().enabled = false;
        canvasPause.GetComponent<Canvas>().enabled = true;

        // Reads the particle and vibration prefs again on return, reapplying emission and wind.
        InitIsParticlesAndIsVibrate();
    }

    public void ShowOptionsMenu()
    {
        canvasOptions.GetComponent<Canvas>().enabled = true;
        canvasPause.GetComponent<Canvas>().enabled = false;
    }

    private void SetSFXVolume()
    {
        var volume = PlayerPrefs.GetFloat(Options.SFX_VOLUME, 1);
        audioSource.volume = volume;
        hero.SetVolume(volume);
    }

    private void SetMusicVolume()
    {
        var volume = PlayerPrefs.GetFloat(Options.MUSIC_VOLUME, 1);
        seasons.SetVolume(volume);
    }


    private void InitIsParticlesAndIsVibrate()
    {
        // Both default to 1, meaning on, when never saved.
        IsVibrate = PlayerPrefs.GetInt(Options.VIBRATION, 1) == 0 ? false : true;
        IsParticles = PlayerPrefs.GetInt(Options.PARTICLES, 1) == 0 ? false : true;

        if (!IsParticles)
        {
            ParticleSystemRain.enableEmission = false;
            ParticleSystemSnow.enableEmission = false;
            // With particles off, the wind is disabled too; otherwise rain and snow follow the
            // current weather flags.
            wind.Disable();
        }
        else
        {
            ParticleSystemRain.enableEmission = isNeedRain;
            ParticleSystemSnow.enableEmission = isNeedSnow;
            wind.Enable();
        }
    }

    private void InitUnityUi()
    {
        // Each call makes a fresh copy of the UnityUI prefab; the name lookups that follow then
        // find its canvases, and GameObject.Find only sees active objects.
        unityUIInstance = Instantiate(UnityUI);
        canvasPause = GameObject.Find("Canvas_Pause");
        canvasPause.GetComponent<Canvas>().enabled = false;
        canvasGameOver = GameObject.Find("Canvas_GameOver");
        canvasOptions = GameObject.Find("Canvas_Options");
        canvasLevels = GameObject.Find("Canvas_Levels");
        textYourScore = GameObject.Find("Text_YourScore").GetComponent<Text>();
    }

    public void ShowLevels()
    {
        canvasPause.GetComponent<Canvas>().enabled = false;
        canvasLevels.GetComponent<Canvas>().enabled = true;
    }

    private void DestroyUnityUi()
    {
        // Destroys the copy at once instead of at frame end, so a name lookup later in the same
        // frame cannot find its canvases.
        DestroyImmediate(unityUIInstance);
        canvasPause = null;
        canvasGameOver = null;
        canvasOptions = null;
        textYourScore = null;
    }

    public void StopMusiv()
    {
        seasons.StopMusic();
    }

    public void HideMobileButtons()
    {
        mobileButtons.transform.localScale = new Vector3();
    }
}
