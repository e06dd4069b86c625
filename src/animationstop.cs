/*
 * Plays ten Animation components together while a pointer is held, and stops them all when it is
 * released. OnPointerDown starts each default clip and OnPointerUp stops them. Every field must be
 * assigned in the inspector or these calls throw.
 */
using UnityEngine;

public class animationstop : MonoBehaviour
{

    public Animation cycle1;
    public Animation Cycle2;
    public Animation Cycle3;
    public Animation Cycle4;
    public Animation Cycle5;
    public Animation Cycle6;
    public Animation Cycle7;
    public Animation Cycle8;
    public Animation Cycle9;
    public Animation Cycle10;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnPointerUp()
    {
        cycle1.Stop();
        // GetComponent on an Animation looks up the Animation on the same GameObject, so these
        // calls act on that object's component rather than on cycle1.
        Cycle2.GetComponent<Animation>().Stop();
        Cycle3.GetComponent<Animation>().Stop();
        Cycle4.GetComponent<Animation>().Stop();
        Cycle5.GetComponent<Animation>().Stop();
        Cycle6.GetComponent<Animation>().Stop();
        Cycle7.GetComponent<Animation>().Stop();
        Cycle8.GetComponent<Animation>().Stop();
        Cycle9.GetComponent<Animation>().Stop();
        Cycle10.GetComponent<Animation>().Stop();
        Debug.Log("ppointer down working............");
    }

    public void OnPointerDown()
    {

        Cycle2.GetComponent<Animation>().Play();
        // The order of the Play calls does not matter, since each component plays independently
        // within the same frame.
        cycle1.Play();
        Cycle3.GetComponent<Animation>().Play();
        Cycle4.GetComponent<Animation>().Play();
        Cycle5.GetComponent<Animation>().Play();
        Cycle6.GetComponent<Animation>().Play();
        Cycle7.GetComponent<Animation>().Play();
        Cycle8.GetComponent<Animation>().Play();
        Cycle9.GetComponent<Animation>().Play();
        Cycle10.GetComponent<Animation>().Play();
        Debug.Log("poniter up working..........");

    }
}
