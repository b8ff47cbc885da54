using UnityEngine;
using Assets.Sources;

public class Arrow : MonoBehaviour
{
    public ArrowWizard.ArrowType ArrowNumber;

    private ArrowWizard arrowWizard;

    // Use this for initialization
    void Start()
    {
        arrowWizard = FindObjectOfType<ArrowWizard>();
    }

    // Update is called once per frame
    void Update()
    {
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        arrowWizard.StepFinish(ArrowNumber);
    }
}
