/*
 * Letterboxes or pillarboxes the camera viewport to keep a centred 16:9 picture. A 4:3 screen
 * gives d = 0.75, so height 0.75 and y 0.125; a screen 2.333 wide gives d of about 1.31, width
 * about 0.76 and x about 0.12.
 */
using UnityEngine;

public class Camera : MonoBehaviour {


    // Use this for initialization
    void Start ()
    {
        //16/9 = 1.7777
        float target = 1.7777778f;
        float currentAspectRatio = (float)Screen.width / Screen.height;
        float d = currentAspectRatio / target;

        if (d < 1f)
        {
            var rect = GetComponent<UnityEngine.Camera>().rect;
            rect.width = 1f;
            rect.height = d;
            rect.x = 0;
            rect.y = (1f - d) / 2;
            GetComponent<UnityEngine.Camera>().rect = rect;

        }
        else {
            var widthRatio = 1f / d;
            var rect = GetComponent<UnityEngine.Camera>().rect;
            rect.width = widthRatio;
            rect.height = 1f;
            rect.x = (1f - widthRatio) / 2f;
            rect.y = 0;
            GetComponent<UnityEngine.Camera>().rect = rect;
        }
    }
}
