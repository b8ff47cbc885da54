/*
 * A spawned apple stays kinematic and jiggles sideways while its tree is active. After LiveFail
 * seconds a coroutine started in Start turns it dynamic, so physics makes it fall.
 */
using UnityEngine;
using System.Collections;
using Assets.Sources;

public class Apple : MonoBehaviour
{
    public AppleTree AppleTree;

    public float LiveFail = .3f;

    public float ShakeSpeed = .2f;
    public float ShakeDistance = .1f;
    private bool isShaked;
    private float timer;

    private Rigidbody2D rb2D;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FailAfterTime());
        rb2D = GetComponent<Rigidbody2D>();


    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // The timer resets only after a shake step, so while the tree is inactive it keeps growing
        // and the next active frame shakes at once.
        if (timer >= ShakeSpeed)
        {
            if (AppleTree != null)
            {
                if (AppleTree.IsActive)
                {
                    if(rb2D.isKinematic)
                    {
                        // isShaked starts false, so the first step moves left by ShakeDistance and
                        // the next moves back, keeping the apple between x - ShakeDistance and x.
                        if (isShaked)
                        {
                            transform.position = new Vector3(transform.position.x + ShakeDistance, transform.position.y, transform.position.z);
                            isShaked = !isShaked;
                        }
                        else
                        {
                            transform.position = new Vector3(transform.position.x - ShakeDistance, transform.position.y, transform.position.z);
                            isShaked = !isShaked;
                        }

                        timer = 0;
                    }

                   
                }
            }


        }


    }

    IEnumerator FailAfterTime()
    {
        yield return new WaitForSeconds(LiveFail);
        GetComponent<Rigidbody2D>().isKinematic = false;


    }
}
