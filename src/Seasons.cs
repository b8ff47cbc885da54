/*
 * Drives seasonal scenery and music: Awake gathers sprite renderers by the tags Spring, Summer,
 * Autumn and Winter plus four audio sources, and the field season marks which season is active.
 * Outside story mode, spring music starts at once; in story mode, ShowSeassonAndPlayMusicFromLevel
 * picks the season from the level. NewSessonBeginCome steps to the next season, swaps the music
 * and enables that season's sprites. Update then fades the previous season out and the new one in
 * until IsSeasonHasCome is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Sources;

public class Seasons : MonoBehaviour {

  private Animator anim;
  /// <summary>
  /// Fade progress for the outgoing season, which this class never writes; the previous season is
  /// drawn at alpha 1 - Alpha.
  /// </summary>
  public float Alpha;
  /// <summary>
  /// Alpha given to the incoming season's sprites while the change is in progress; this class does
  /// not write it either.
  /// </summary>
  public float AlphaPreSeasson;
  public bool IsSeasonHasCome;
  private AudioSource audioSourceSpring;
  private AudioSource audioSourceSummer;
  private AudioSource audioSourceAutumn;
  private AudioSource audioSourceWinter;
  private AudioSource audioSource_Current;
  private AudioSource audioSource_Prev;
  private bool isStoryMode;
  private float timeSong;
  private Season season;

  private List<SpriteRenderer> springSpriteRenderers = new List<SpriteRenderer>();

  private List<SpriteRenderer> summerSpriteRenderers = new List<SpriteRenderer>();

  private List<SpriteRenderer> autumnSpriteRenderers = new List<SpriteRenderer>();


  private List<SpriteRenderer> winterSpriteRenderers = new List<SpriteRenderer>();

  public enum Season {
    Spring,
    Summer,
    Autumn,
    Winter
  }

  void Awake() {
    
    // Any stored value other than 0 means story mode, and a missing key reads as 0.
    isStoryMode = PlayerPrefs.GetInt(Assets.Sources.Options.IS_STORY_MODE, 0) == 0 ? false : true;

    GameObject[] springs = GameObject.FindGameObjectsWithTag("Spring");
    foreach (GameObject gO in springs)
    {
      springSpriteRenderers.Add(gO.gameObject.GetComponent<SpriteRenderer>());
    }

    GameObject[] summers = GameObject.FindGameObjectsWithTag("Summer");
    foreach (GameObject gO in summers)
    {
      summerSpriteRenderers.Add(gO.gameObject.GetComponent<SpriteRenderer>());
    }

    GameObject[] autumns = GameObject.FindGameObjectsWithTag("Autumn");
    foreach (GameObject gO in autumns)
    {
      autumnSpriteRenderers.Add(gO.gameObject.GetComponent<SpriteRenderer>());
    }
    anim = GetComponent<Animator>();
    
    GameObject[] winters = GameObject.FindGameObjectsWithTag("Winter");
    foreach (GameObject gO in winters) {
      winterSpriteRenderers.Add(gO.gameObject.GetComponent<SpriteRenderer>());
    }

    anim = GetComponent<Animator>();

    // Audio sources are taken by component order, so the object needs at least four of them, in
    // the order spring, summer, autumn, winter.
    audioSourceSpring = GetComponents<AudioSource>()[0];
    audioSourceSummer = GetComponents<AudioSource>()[1];
    audioSourceAutumn = GetComponents<AudioSource>()[2];
    audioSourceWinter = GetComponents<AudioSource>()[3];

    audioSourceSpring.volume = PlayerPrefs.GetFloat(Assets.Sources.Options.MUSIC_VOLUME, 1.0f);
    audioSourceSummer.volume = PlayerPrefs.GetFloat(Assets.Sources.Options.MUSIC_VOLUME, 1.0f);
    audioSourceAutumn.volume = PlayerPrefs.GetFloat(Assets.Sources.Options.MUSIC_VOLUME, 1.0f);
    audioSourceWinter.volume = PlayerPrefs.GetFloat(Assets.Sources.Options.MUSIC_VOLUME, 1.0f);

    if (!isStoryMode) {
      audioSource_Current = audioSourceSpring;
      audioSource_Current.Play();
    }

  }

  void Update()
  {
    // Once IsSeasonHasCome is true, the alphas stay as they were last set.
    if (!IsSeasonHasCome) {
      SetAlphaLastSeason(Alpha);
      SetAlphaSeason(season, AlphaPreSeasson);
    }
  }

  private void SetAlphaSeasonConversely(Season s, float a)
  {
    SetAlphaSeason(s, 1.0f - a);
  }

  private void SetAlphaSeason(Season s, float a)
  {
    List<SpriteRenderer> sprites = GetSpriteRenderersFromSeasson(s);
    sprites.ForEach(x => x.color = new Color(1.0f, 1.0f, 1.0f, a));
  }

  private void SetAlphaLastSeason(float a)
  {
    // The previous season is one enum step back; for Spring that is -1, which matches no case in
    // the lookup and yields an empty list, so nothing changes.
    Season lastSeason = (Season) ((int) season - 1);

    SetAlphaSeasonConversely(lastSeason, a);
    // Above 0.95 the outgoing season is at most 5% opaque, so its sprites are switched off; for
    // example, Alpha 0.97 leaves alpha 0.03.
    if (a > 0.95f)
      GetSpriteRenderersFromSeasson(lastSeason).ForEach(x => x.enabled = false);
  }

  public Season NewSessonBeginCome()
  {
    season = (Season) ((int) season + 1);
    anim.SetTrigger("NewSeasson");

    audioSource_Current = GetAudioSourceBySeasson(season);
    audioSource_Prev = GetAudioSourceBySeasson((Season) ((int) season - 1));
    audioSource_Current.Play();
    // The new track starts before the previous one stops, and the new season's sprites are enabled
    // so that Update can fade them in.
    audioSource_Prev.Stop();

    GetSpriteRenderersFromSeasson(season).ForEach(x => x.enabled = true);

    return season;
  }

  public void ShowSeassonAndPlayMusicFromLevel(int level) {
    List<SpriteRenderer> sprites = new List<SpriteRenderer>();

    // Each season covers five levels: 1-5 spring, 6-10 summer, 11-15 autumn and 16-20 winter, so
    // level 7 selects summer. Above 20 nothing matches: season keeps its value and all sprites end
    // up hidden.
    if (level <= 5) {
      sprites = GetSpriteRenderersFromSeasson(Season.Spring);
      season = Season.Spring;
    }
    else if (level <= 10) {
      sprites = GetSpriteRenderersFromSeasson(Season.Summer);
      season = Season.Summer;
    }
    else if (level <= 15) {
      sprites = GetSpriteRenderersFromSeasson(Season.Autumn);
      season = Season.Autumn;
    }
    else if (level <= 20) {
      sprites = GetSpriteRenderersFromSeasson(Season.Winter);
      season = Season.Winter;
    }

    // All seasons are hidden first, so only the chosen one is shown, at full opacity.
    GetSpriteRenderersFromSeasson(Season.Spring).ForEach(x => x.enabled = false);
    GetSpriteRenderersFromSeasson(Season.Summer).ForEach(x => x.enabled = false);
    GetSpriteRenderersFromSeasson(Season.Autumn).ForEach(x => x.enabled = false);
    GetSpriteRenderersFromSeasson(Season.Winter).ForEach(x => x.enabled = false);

    sprites.ForEach(x => x.enabled = true);
    sprites.ForEach(x => x.color = new Color(1.0f, 1.0f, 1.0f, 1.0f));

    audioSource_Current = GetAudioSourceBySeasson(season);
    audioSource_Current.Play();
  }

  /// <summary>
  /// Returns the stored list itself, so changes made to its items act on that season's sprites.
  /// </summary>
  private List<SpriteRenderer> GetSpriteRenderersFromSeasson(Season s) {
    List<SpriteRenderer> result = new List<SpriteRenderer>();

    switch (s) {
      case Season.Autumn:
        result = autumnSpriteRenderers;
        break;
      case Season.Spring:
        result = springSpriteRenderers;
        break;
      case Season.Summer:
        result = summerSpriteRenderers;
        break;
      case Season.Winter:
        result = winterSpriteRenderers;
        break;
    }
    return result;
  }

  /// <summary>
  /// Pause music
  /// </summary>
  public void Pause()
  {
    audioSource_Current.Pause();
    // Saves the playback position, which Resume writes back after calling Play.
    timeSong = audioSource_Current.time;
  }

  /// <summary>
  /// Play music
  /// </summary>
  public void Play()
  {
    audioSource_Current.Play();
  }

  /// <summary>
  /// Resume (unpause) the music.
  /// </summary>
  public void Resume()
  {
    audioSource_Current.Play();
    audioSource_Current.time = timeSong;
  }

  /// <summary>
  /// Set the volume of the music.
  /// </summary>
  /// <param name="value">Input a value from 0 to 1</param>
  public void SetVolume(float value)
  {
    // Only the current source changes; the other sources keep the volume read in Awake.
    audioSource_Current.volume = value;
  }

  private AudioSource GetAudioSourceBySeasson(Season s) {
    AudioSource result;

    switch (s) {
      case Season.Autumn:
        result = audioSourceAutumn;
        break;
      case Season.Spring:
        result = audioSourceSpring;
        break;
      case Season.Summer:
        result = audioSourceSummer;
        break;
      case Season.Winter:
        result = audioSourceWinter;
        break;
      default:
        // Values outside the four seasons give null.
        return null;
    }
    return result;
  }

  /// <summary>
  /// Stops music playback.
  /// </summary>
  public void StopMusic()
  {
    audioSource_Current.Stop();
  }
}
