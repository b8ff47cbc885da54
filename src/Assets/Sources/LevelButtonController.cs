/*
 * Sets up the story level select. Each button tagged ButtonLevel loads the level number shown in
 * its label. Buttons past the next unplayed level, according to LEVEL_PASSED in PlayerPrefs, are
 * greyed out and disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Sources
{
    internal class LevelButtonController : MonoBehaviour
    {
        public Sprite GrayLeaf;
        List<Button> buttons = new List<Button>();
        private Global global;

        private void Start()
        {
            global = FindObjectOfType<Global>();
            var go = GameObject.FindGameObjectsWithTag("ButtonLevel");
            foreach (var gameObject in go)
            {
                buttons.Add(gameObject.GetComponent<Button>());
            }
            // Each label must parse as an int, otherwise int.Parse throws.
            buttons.ForEach(x => x.onClick.AddListener(() => LoadLevel(x.GetComponentInChildren<Text>().text)));

            int levelPassed = PlayerPrefs.GetInt(Options.LEVEL_PASSED, 0);
            foreach (var button in buttons) {
                Debug.Log(int.Parse(button.GetComponentInChildren<Text>().text));
                // Unlocked levels run up to passed + 1: with levelPassed 3, levels 1 to 4 stay
                // active and levels 5 and up are locked.
                if (int.Parse(button.GetComponentInChildren<Text>().text) >= levelPassed + 2) {
                    button.enabled = false;
                    button.interactable = false;
                    button.GetComponent<Image>().sprite = GrayLeaf;
                }
            }
        }

        private void LoadLevel(string level)
        {
            PlayerPrefs.SetInt(Options.IS_NEED_SHOW_LEVEL_MENU,0);
            int intLevel = int.Parse(level);
            PlayerPrefs.SetInt(Options.LEVEL, intLevel);
            global.RestartGame();
        }
    }
}
