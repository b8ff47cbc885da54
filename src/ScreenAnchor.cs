/*
 * Declares a MonoBehaviour whose Start and Update callbacks hold no statements.
 */
using UnityEngine;

public class ScreenAnchor : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {

    }
}
