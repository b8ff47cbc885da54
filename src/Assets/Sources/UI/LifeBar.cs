/*
 * Shrinks a sprite bar to show a life value out of 100, scaling and shifting the front sprite.
 */
using UnityEngine;

namespace Assets.Sources.UI
{
  class LifeBar : MonoBehaviour {

    public GameObject front;
    public GameObject back;
    private float life;

    public void ChangeLife(float life) {
      if (!this.life.Equals(life)) {
        this.life = life;
        // Example: life 50 gives size 0.5 and offset -(0.5 * 2.1) = -1.05, which moves the
        // shortened bar to the left.
        float size = (life / 100.0f);
        float offset = -((1.0f - size) * (2 + ((1.0f - size) * 0.2f)));
        front.transform.localScale = new Vector3(size, front.transform.localScale.y);
        front.transform.localPosition = new Vector3(offset, 0, 0);
      }
    }

    public void ChangeColor(Color color) {
      front.GetComponent<SpriteRenderer>().color = color;
    }
  }
}
