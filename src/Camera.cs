using UnityEngine;

public class Camera : MonoBehaviour {


    // Use this for initialization
    void Start ()
    {
        //16/9 = 1.7777
        float target = 1.7777778f;
        float discurrentAspectRatio = (float)Screen.width / (float)Screen.height;
        float d = discurrentAspectRatio / target;
        var c = GetComponent<Camera>();

        if (d < 1f)
        {
            var rect = c.GetComponent<UnityEngine.Camera>().rect;
            rect.width = 1f;
            rect.height = d;
            rect.x = 0;
            rect.y = (1f - d) / 2;
            c.GetComponent<UnityEngine.Camera>().rect = rect;

        }
        else {
            var discurrentRatio = 1f / d;
            var rect = c.GetComponent<UnityEngine.Camera>().rect;
            rect.width = discurrentRatio;
            rect.height = 1f;
            rect.x = (1f - discurrentRatio) / 2f;
            rect.y = 0;
            c.GetComponent<UnityEngine.Camera>().rect = rect;
        }
    }
}
