/*
 * Pushes every 2D body inside its trigger with a constant horizontal force and torque on each
 * physics step, and mirrors the force onto a child WindZone. Bodies are tracked from trigger enter
 * to exit, and an object that leaves the trigger is destroyed. Disable saves the WindZone's
 * settings and removes it, and Enable rebuilds one from those settings.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Sources;

public class Wind : MonoBehaviour
{
  public Vector2 Force = new Vector2(1.0f, 0.0f);
  private Vector2 tempForce = new Vector2(1.0f, 0.0f);
  private float torque;
  private WindZone windZone;
  private List<Collider2D> objects = new List<Collider2D>();

  private float windMain;
  private float windTurbulence;
  private float windPulseFrequency;
  private float windPulseMagnitude;
  private Vector3 position;
  private Quaternion rotation;
  private Vector3 scale;
  private bool isDisabled;

  void Start()
  {
    // Example: Force.x 0.3 gives torque 0.003; torque is set only here and does not follow later
    // changes to Force.
    Force = new Vector2(Random.Range(-0.5f, 0.5f), 0.0f);
    torque = Force.x * 0.01f;
    windZone = GetComponentInChildren<WindZone>();
  }

  void FixedUpdate()
  {
    // tempForce starts at (1, 0), outside the random range, so the first step always copies Force
    // to windMain; for example, 0.3 becomes -3.
    if (!Force.Equals(tempForce))
    {
      tempForce = Force;
      if (windZone != null)
      {
        windZone.windMain = tempForce.x * -10.0f;
      }
    }

    foreach (Collider2D coll in objects)
    {
      Rigidbody2D rb2D = coll.attachedRigidbody;
      rb2D.AddForce(Force);
      rb2D.AddTorque(torque);
    }
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    objects.Add(other);
  }

  void OnTriggerExit2D(Collider2D other)
  {
    objects.Remove(other);
    Destroy(other.gameObject);
  }

  public void Disable() {
    windZone = GetComponentInChildren<WindZone>();
    if (windZone != null) {
      windMain = windZone.windMain;
      windTurbulence = windZone.windTurbulence;
      windPulseFrequency = windZone.windPulseFrequency;
      windPulseMagnitude = windZone.windPulseMagnitude;
      position = windZone.transform.position;
      rotation = windZone.transform.rotation;
      scale = windZone.transform.localScale;
      Destroy(windZone);
    }
    isDisabled = true;
  }

  public void Enable() {
    if (!isDisabled)
      return;
    windZone = gameObject.AddComponent<WindZone>();
    windZone.windMain = windMain;
    windZone.windTurbulence = windTurbulence;
    windZone.windPulseFrequency = windPulseFrequency;
    windZone.windPulseMagnitude = windPulseMagnitude;
    windZone.transform.position = position;
    windZone.transform.rotation = rotation;
    windZone.transform.localScale = scale;
  }
}
