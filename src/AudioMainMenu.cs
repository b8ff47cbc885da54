/*
 * Plays this object's AudioSource at the saved music volume, defaulting to 1.
 */
using UnityEngine;
using Assets.Sources;

public class AudioMainMenu : MonoBehaviour
{
    AudioSource audioSource;

    // Use this for initialization
    void Start ()
    {
        InitAudioSource();
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    private void InitAudioSource()
    {
        audioSource = GetComponent<AudioSource>();
        GetVolumeFromSave();
        audioSource.Play();
    }

    /// <summary>
    /// Can run before Start: it first initialises the source, whose nested call finds audioSource
    /// set and only applies the volume, so there is no loop.
    /// </summary>
    public void GetVolumeFromSave()
    {
        if (audioSource == null)
        {
            InitAudioSource();
        }

        audioSource.volume = PlayerPrefs.GetFloat(Options.MUSIC_VOLUME, 1);
    }
}
