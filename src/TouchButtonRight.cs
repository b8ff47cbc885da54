/*
 * Works like the left button but with direction 1: it moves the hero right while held, stops it on
 * release and reports an armed tutorial step 5 once.
 */
using UnityEngine;
using Assets.Sources;

public class TouchButtonRight : TouchButtons {
  
  void Start()
  {
    base.Start();
  }

  public override void BeginTouch()
  {
    base.BeginTouch();
    hero.Move(1.0f);
    if (isStep5)
    {
      isStep5 = false;
      FindObjectOfType<ArrowWizard>().StepFinish(ArrowWizard.ArrowType.A5);
    }
  }

  public override void ContinueTouch()
  {
    base.ContinueTouch();
    hero.Move(1.0f);
  }

  public override void EndTouch()
  {
    base.EndTouch();
    hero.Move(0.0f);
  }
}
