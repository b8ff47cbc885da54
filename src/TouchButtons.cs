/*
 * Base class for on-screen touch buttons: TouchUI calls BeginTouch, ContinueTouch and EndTouch
 * according to the touch phase, and the base class recolors the sprite using TouchUI's normal and
 * pressed colors.
 */
using UnityEngine;
using Assets.Sources;

public class TouchButtons : MonoBehaviour {

  protected SpriteRenderer sr;
  public TouchUI MobileButtons;
  public Hero hero;
  protected bool isStep5;

  protected virtual void Start ()
  {
    // With no TouchUI assigned, sr and hero stay unset here and every color change below is
    // skipped.
    if (MobileButtons != null)
    {
      sr = GetComponent<SpriteRenderer>();
      sr.color = MobileButtons.ButtonColorNormal;
      hero = FindObjectOfType<Hero>();
    }
  }

  public virtual void BeginTouch()
  {
    if (MobileButtons != null)
    {
      sr.color = MobileButtons.ButtonColorPress;
    }
  }

  public virtual void EndTouch()
  {
    if (MobileButtons != null)
    {
      sr.color = MobileButtons.ButtonColorNormal;
    }
  }

  public virtual void ContinueTouch()
  {
    if (MobileButtons != null)
    {
      sr.color = MobileButtons.ButtonColorPress;
    }
  }

  protected virtual void Update ()
  {
    
  }

  protected void FixedUpdate()
  {

  }

  public void SetIsStep5True() {
    this.isStep5 = true;
  }
}
