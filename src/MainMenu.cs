/*
 * Runs the main menu scene by enabling and disabling Canvas components, with activeCanvas
 * recording the open screen. Escape uses it to step back one screen, or to quit from the main
 * screen. Starting a game stores the chosen mode in PlayerPrefs and loads scene_1 asynchronously
 * behind a loading object. It also signs in through Google Play Games, shows the player's name and
 * the leaderboard, and refreshes localized labels when the language toggle changes.
 */
using Assets.Sources;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using sources = Assets.Sources;

public class MainMenu : MonoBehaviour
{
    private GameObject canvasMain;
    private GameObject canvasOptions;
    private GameObject canvasPlayMode;
    private GameObject canvasAbout;
    private GameObject canvasStoryMode;
    private GameObject animation;
    private GameObject loading;
    private AsyncOperation async;
    private GameObject mainMenuEmpty;
    private GameObject textUser;
    private Toggle toggleLang;
    private bool isToggleLangInited;
    private Text textStory, textSurvival, textCommingSoon, textAboutUsZenvenia, textAboutUsDevelopment, textAboutUsGallazo, textAboutUsMusicGraph;
    /// <summary>
    /// Starts as Main, the enum's first value, until a screen is opened.
    /// </summary>
    private ActiveCanvas activeCanvas;
    private enum ActiveCanvas
    {
        Main,
        GameMode,
        Options,
        About,
        Story
    }

    /// <summary>
    /// Activation runs in Awake so the Play Games platform is in place before Start authenticates.
    /// </summary>
    void Awake()
    {
        PlayGamesPlatform.Activate();
    }

    void Start()
    {
     

        canvasMain = GameObject.Find("Canvas");
        canvasOptions = GameObject.Find("Canvas_Options");
        canvasPlayMode = GameObject.Find("Canvas_PlayMode");
        canvasAbout = GameObject.Find("Canvas_About");
        canvasStoryMode = GameObject.Find("Canvas_StoryMode");
        mainMenuEmpty = GameObject.Find("Main_menu _empty");
        loading = GameObject.Find("Loading");
        textUser = GameObject.Find("Text_User");

        textStory = GameObject.Find("Text_Story").GetComponent<Text>();
        textSurvival = GameObject.Find("Text_Survival").GetComponent<Text>();

        textAboutUsDevelopment = GameObject.Find("Text_AboutUs_Development").GetComponent<Text>();
        textAboutUsZenvenia = GameObject.Find("Text_AboutUs_Zenvenia").GetComponent<Text>();
        textAboutUsMusicGraph = GameObject.Find("Text_AboutUs_MusicGrap").GetComponent<Text>();
        textAboutUsGallazo = GameObject.Find("Text_AboutUs_Gallazo").GetComponent<Text>();

        toggleLang = GameObject.Find("Toggle_Lang").GetComponent<Toggle>();

        if (Localization.CurLanguage == Localization.LangType.ru)
        {
            toggleLang.isOn = true;
        }
        // Set only after the toggle is synced, so ChangeLang skips switching the language for any
        // change raised by that assignment.
        isToggleLangInited = true;

        InitLangText();

        // Авторизация в GPS
        Social.localUser.Authenticate((bool succes) =>
        {
            if (succes)
            {
                textUser.GetComponent<Text>().text = Social.localUser.userName;
            }
            else
            {
                Debug.LogError("not Authenticate");
            }
        });
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // About, GameMode and Options return to Main, Story returns to GameMode, and Main
            // quits.
            switch (activeCanvas)
            {
                case ActiveCanvas.About:
                    HideAbout();
                    break;
                case ActiveCanvas.GameMode:
                    ReturnToMainMenuFromGameMode();
                    break;
                case ActiveCanvas.Main:
                    ExitGame();
                    break;
                case ActiveCanvas.Options:
                    ReturnToMainMenu();
                    break;
                case ActiveCanvas.Story:
                    ReturnToPlayMode();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Resets timeScale to 1, hides the menu by scaling its root to zero and reveals the loading
    /// object by scaling it up before loading starts.
    /// </summary>
    public void LoadLevel()
    {
        Time.timeScale = 1;
        canvasMain.GetComponent<Canvas>().enabled = false;
        canvasPlayMode.GetComponent<Canvas>().enabled = false;
        mainMenuEmpty.transform.localScale = new Vector3(0f, 0f, 0f);
        loading.transform.localScale = new Vector3(3.307813f, 2.96205f, 1f);
        // Started by name, so this string must match the load coroutine.
        StartCoroutine("load");

    }
    public void StartSurvivalGame()
    {
        PlayerPrefs.SetInt(sources.Options.IS_STORY_MODE, 0);
        LoadLevel();
    }
    public void StartStoryGame()
    {
        PlayerPrefs.SetInt(sources.Options.IS_STORY_MODE, 1);
        // Story mode also asks the game scene to open the level menu; LevelButtonController clears
        // this flag when a level is picked.
        PlayerPrefs.SetInt(sources.Options.IS_NEED_SHOW_LEVEL_MENU,1);
        LoadLevel();
    }

    System.Collections.IEnumerator load()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        async = Application.LoadLevelAsync("scene_1");
        yield return async;
    }

    public void ReturnToMainMenu()
    {
        canvasOptions.GetComponent<Canvas>().enabled = false;
        canvasMain.GetComponent<Canvas>().enabled = true;
        activeCanvas = ActiveCanvas.Main;
    }

    public void ShowOptionsMenu()
    {
        canvasOptions.GetComponent<Canvas>().enabled = true;
        canvasMain.GetComponent<Canvas>().enabled = false;
        canvasOptions.GetComponent<sources.Options>().InitLangText();
        activeCanvas = ActiveCanvas.Options;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void ShowLeaderboard()
    {
        Social.localUser.Authenticate((bool succes) =>
        {
            if (succes)
            {
                textUser.GetComponent<Text>().text = Social.localUser.userName;
            }
            else
            {
                Debug.LogError("not Authenticate");
            }
        });

        // Authenticate reports through its callback, so this check sees only the state at call
        // time: the leaderboard opens only if the user was already signed in.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(AportStory.GPGSIds.leaderboard_scores);
        }
    }

    /// <summary>
    /// The labels are refreshed even when the language switch was skipped.
    /// </summary>
    public void ChangeLang()
    {
        if (isToggleLangInited)
        {
            Localization.ChangeLang();
        }
        InitLangText();
    }
    public void ShowPlayModes()
    {
        // Plays the intro movie full screen, cancellable by input, then swaps to the game mode
        // canvas.
        Handheld.PlayFullScreenMovie("intro.avi", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
        canvasMain.GetComponent<Canvas>().enabled = false;
        canvasPlayMode.GetComponent<Canvas>().enabled = true;
        activeCanvas = ActiveCanvas.GameMode;
    }

    /// <summary>
    /// Pulls labels from the MainMenu and About groups for the current language.
    /// </summary>
    private void InitLangText()
    {
        textStory.text = Localization.Text("MainMenu", "Story");
        textSurvival.text = Localization.Text("MainMenu", "Survival");
        textAboutUsDevelopment.text = Localization.Text("About", "Development");
        textAboutUsZenvenia.text = Localization.Text("About", "Zenvenia");
        textAboutUsMusicGraph.text = Localization.Text("About", "MusAndGraph");
        textAboutUsGallazo.text = Localization.Text("About", "Gallazo");
    }

    public void ShowAbout()
    {
        canvasMain.GetComponent<Canvas>().enabled = false;
        canvasAbout.GetComponent<Canvas>().enabled = true;
        activeCanvas = ActiveCanvas.About;
    }

    public void HideAbout()
    {
        canvasMain.GetComponent<Canvas>().enabled = true;
        canvasAbout.GetComponent<Canvas>().enabled = false;
        activeCanvas = ActiveCanvas.Main;
    }
    public void ReturnToMainMenuFromGameMode()
    {
        canvasMain.GetComponent<Canvas>().enabled = true;
        canvasPlayMode.GetComponent<Canvas>().enabled = false;
        activeCanvas = ActiveCanvas.Main;
    }
    public void ShowStoryMode()
    {
        canvasStoryMode.GetComponent<Canvas>().enabled = true;
        canvasPlayMode.GetComponent<Canvas>().enabled = false;
        activeCanvas = ActiveCanvas.Story;
    }
    public void ReturnToPlayMode()
    {
        canvasStoryMode.GetComponent<Canvas>().enabled = false;
        canvasPlayMode.GetComponent<Canvas>().enabled = true;
        activeCanvas = ActiveCanvas.GameMode;
    }
}
