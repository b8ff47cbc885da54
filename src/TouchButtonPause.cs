/*
 * Pauses the game through Global when a touch begins, without the base class's press coloring.
 */
using UnityEngine;

public class TouchButtonPause : TouchButtons {

  private Global global;

  void Start()
  {
    base.Start();
    global = FindObjectOfType<Global>();
  }

  public override void BeginTouch()
  {
    global.Pause();
  }

  public override void ContinueTouch()
  {

  }

  public override void EndTouch()
  {

  }
}
