/*
 * Wires menu controls to the single Global object found in the scene: Start looks up Global and
 * two objects by name, and every other method forwards one call to Global.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Sources.UI
{
  class UnityUI : MonoBehaviour
  {
    private Global global;
    private Button button_levels;
    private Text text_yourScore;

    public void Start()
    {
      global = FindObjectOfType<Global>();
      button_levels = GameObject.Find("Button_Levels").GetComponent<Button>();
      text_yourScore = GameObject.Find("Text_YourScore").GetComponent<Text>();

      // A zero scale hides an element without deactivating it: outside story mode the levels
      // button is hidden, and in story mode the score text is hidden.
      if (!global.IsStoryMode)
      {
        button_levels.transform.localScale = new Vector3();
      }
      else {
        text_yourScore.transform.localScale = new Vector3();
      }
    }

    public void ResumeGame()
    {
      global.Resume();
    }

    /// <summary>
    /// Show options menu.
    /// </summary>
    public void ShowOptionsMenu()
    {
      global.ShowOptionsMenu();
    }

    /// <summary>
    /// Restart game.
    /// </summary>
    public void RestartGame()
    {
      global.RestartGame();
    }

    public void BackToMainMenu()
    {
      global.BackToMainMenu();
    }

    public void ReturnToPauseMenu()
    {
      global.ReturnToPauseMenu();
    }

    public void ShowLevels()
    {
      global.ShowLevels();
    }
  }
}
