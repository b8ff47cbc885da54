/*
 * Plays the Song clip on this object's AudioSource at Start, at the saved music volume, or at full
 * volume 1 when none is stored.
 */
using Assets.Sources;
using UnityEngine;

namespace Assets.Sources
{
    class BackgroundSound : MonoBehaviour
    {
        public AudioClip Song;
        private AudioSource audioSource;
        private float time;

        // Use this for initialization
        void Start()
        {

            audioSource = GetComponent<AudioSource>();
            audioSource.clip = Song;
            audioSource.Play();
            audioSource.volume = PlayerPrefs.GetFloat(Options.MUSIC_VOLUME, 1);

        }
    }
}
