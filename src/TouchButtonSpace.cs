/*
 * Makes the hero sit down and hit on each new touch, and reports tutorial steps 2 and 4 once each
 * after the setters arm them.
 */
using UnityEngine;
using Assets.Sources;

public class TouchButtonSpace : TouchButtons
{
  private bool isStep2;
  private bool isStep4;

  void Start()
  {
    base.Start();
  }

  public override void BeginTouch()
  {
    base.BeginTouch();
    hero.SitDown();
    hero.Hit();

    // Each flag is cleared after reporting, so a step finishes only once per arming.
    if (isStep2) {
      FindObjectOfType<ArrowWizard>().StepFinish(ArrowWizard.ArrowType.A2);
      isStep2 = false;
    }

    if (isStep4)
    {
      FindObjectOfType<ArrowWizard>().StepFinish(ArrowWizard.ArrowType.A4);
      isStep4 = false;
    }
  }

  public override void ContinueTouch()
  {
    base.ContinueTouch();
  }

  public override void EndTouch()
  {
    base.EndTouch();
  }

  public void SetIsStep2True() {
    this.isStep2 = true;
  }

  public void SetIsStep4True()
  {
    this.isStep4 = true;
  }
}
