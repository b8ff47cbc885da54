/*
 * Runs the options screen. Start finds the sliders, toggles and labels by object name and fills
 * them from PlayerPrefs. Each Change method writes one control's current value back to
 * PlayerPrefs. The static key strings here are the PlayerPrefs names that the hero, menus, level
 * buttons and localization also read and write.
 */
using Assets.Sources;
using UnityEngine;
using UnityEngine.UI;
using sources = Assets.Sources;

namespace Assets.Sources
{
    internal class Options : MonoBehaviour
    {
        private Slider sliderMusic, sliderSFX;
        private float volumeMusic, volumeSFX;
        private Text textSFX, textMusic;
        private Toggle toggleVibration, toggleParticles;

        /// <summary>
        /// These keys are shared with other classes, so renaming one leaves values saved under the
        /// old name unread.
        /// </summary>
        public static string MUSIC_VOLUME = "musicVolume";
        public static string SFX_VOLUME = "SFXVolume";
        public static string LANGUAGE = "lang";
        public static string VIBRATION = "vibration";
        public static string PARTICLES = "particles";
        public static string IS_STORY_MODE = "isStoryMode";
        public static string LEVEL = "level";
        public static string LEVEL_PASSED = "levelPassed";
        public static string IS_NEED_SHOW_LEVEL_MENU = "isNeedShowLevelMenu";

        private void Start()
        {
            sliderMusic = GameObject.Find("Slider_Music").GetComponent<Slider>();
            sliderSFX = GameObject.Find("Slider_SFX").GetComponent<Slider>();
            textSFX = GameObject.Find("Text_SFX").GetComponent<Text>();
            textMusic = GameObject.Find("Text_Music").GetComponent<Text>();
            toggleParticles = GameObject.Find("Toggle_Particles").GetComponent<Toggle>();
            toggleVibration = GameObject.Find("Toggle_Vibrate").GetComponent<Toggle>();
            // Volumes default to 1, and both toggles default to on, when nothing has been saved
            // yet.
            sliderMusic.value = PlayerPrefs.GetFloat(MUSIC_VOLUME, 1f);
            sliderSFX.value = PlayerPrefs.GetFloat(SFX_VOLUME, 1f);
            toggleParticles.isOn = PlayerPrefs.GetInt(PARTICLES, 1) != 0 ? true : false;
            toggleVibration.isOn = PlayerPrefs.GetInt(VIBRATION, 1) != 0 ? true : false;
            InitLangText();
        }
        private void Update() { }
        public void ChangeVolumeMusic()
        {
            volumeMusic = sliderMusic.value;
            PlayerPrefs.SetFloat(MUSIC_VOLUME, volumeMusic);
        }
        public void ChangeVolumeSFX()
        {
            volumeSFX = sliderSFX.value;
            PlayerPrefs.SetFloat(SFX_VOLUME, volumeSFX);
        }

        /// <summary>
        /// Relies on the label fields set in Start; MainMenu calls this each time the options
        /// canvas is shown, so the labels follow a language switch.
        /// </summary>
        public void InitLangText()
        {
            textSFX.text = Localization.Text("Options", "SFX");
            textMusic.text = Localization.Text("Options", "Music");
            toggleVibration.GetComponentInChildren<Text>().text = Localization.Text("Options", "Vibration");
            toggleParticles.GetComponentInChildren<Text>().text = Localization.Text("Options", "Particles");
        }

        /// <summary>
        /// Booleans are stored as ints: 1 for on and 0 for off, matching the != 0 reads in Start.
        /// </summary>
        public void ChangeIsVibrate()
        {
            int value = toggleVibration.isOn ? 1 : 0;
            PlayerPrefs.SetInt(VIBRATION, value);
        }

        public void ChangeIsparticles()
        {
            int value = toggleParticles.isOn ? 1 : 0;
            PlayerPrefs.SetInt(PARTICLES, value);
        }
    }
}
