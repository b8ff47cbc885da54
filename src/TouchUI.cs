/*
 * Routes screen touches to touch buttons each frame: every touch is raycast at its world point,
 * and a hit on a collider tagged UITouchButtons calls that button's handler for the touch phase.
 */
using UnityEngine;
using Assets.Sources;
using System.Linq;

public class TouchUI : MonoBehaviour {
  
  public new Camera camera;
  public Color ButtonColorNormal;
  public Color ButtonColorPress;
  private HeroC1L1 hero;

  void Start()
  {
    hero = FindObjectOfType<HeroC1L1>();
  }

  void Update()
  {
    foreach (Touch touch in Input.touches)
    {
      // A zero direction tests only the touch point itself, and the mask 1 << 5 limits hits to
      // layer 5.
      RaycastHit2D coll = Physics2D.Raycast(camera.
      GetComponent<UnityEngine.Camera>().ScreenToWorldPoint(touch.position), Vector2.zero, 10f, 1 << 5);
      if (coll.collider != null && coll.collider.tag.Equals("UITouchButtons"))
      {
        switch (touch.phase)
        {
          case TouchPhase.Began:
            coll.collider.gameObject.GetComponent<TouchButtons>().BeginTouch();
            break;
          case TouchPhase.Ended:
          case TouchPhase.Canceled:
            coll.collider.gameObject.GetComponent<TouchButtons>().EndTouch();
            // Releasing any button also stops the hero directly.
            hero.Move(0.0f);
            break;
          case TouchPhase.Moved:
          case TouchPhase.Stationary:
            coll.collider.gameObject.GetComponent<TouchButtons>().ContinueTouch();
            break;
        }

      }
    }
    // With no finger on the screen, the hero is stopped on every frame.
    if (Input.touches.Count() == 0) {
      hero.Move(0.0f);
    }
  }
}
