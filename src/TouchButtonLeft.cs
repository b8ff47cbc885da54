/*
 * Moves the hero left while touched and stops it on release; the first press after step 5 is armed
 * reports that step once.
 */
using UnityEngine;
using Assets.Sources;

public class TouchButtonLeft : TouchButtons {
  
  void Start()
  {
    base.Start();
    // The single press cycle run at startup ends with Move(0) and the normal button color.
    BeginTouch();
    ContinueTouch();
    EndTouch();
  }

  public override void BeginTouch()
  {
    base.BeginTouch();
    hero.Move(-1.0f);
    if (isStep5) {
      isStep5 = false;
      FindObjectOfType<ArrowWizard>().StepFinish(ArrowWizard.ArrowType.A5);
    }
  }

  public override void ContinueTouch()
  {
    base.ContinueTouch();
    hero.Move(-1.0f);
  }

  public override void EndTouch()
  {
    base.EndTouch();
    hero.Move(0.0f);
  }
}
