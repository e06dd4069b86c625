/*
 * Runs a 3-2-1-Go countdown at the start of a race, with a sound and a visual for each step. It
 * disables this object's RCCCarControllerV2 and three opponent splineMove components first, then
 * re-enables them when Go is hidden. The timing comes from chained Invoke calls, each starting a
 * coroutine that waits one more second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class threeplayer : MonoBehaviour {



   
    public GameObject Count_3;
    public GameObject Count_2;
    public GameObject Count_1;
    public GameObject Go;


    public SWS.splineMove Opponent_cycle1; 
       public SWS.splineMove Opponent_cycle2;
      public SWS.splineMove Opponent_cycle3;

    public AudioSource Sound_Three;
    public AudioSource Sound_Two;
    public AudioSource Sound_One;
    public AudioSource Sound_Go;


    // Use this for initialization
    void Start ()
    {
        // Both the player and the opponents are held still until MyGo re-enables them, so nobody
        // moves during the countdown.
        GetComponent<RCCCarControllerV2>().enabled = false;
        
        Opponent_cycle1.GetComponent<SWS.splineMove>().enabled = false;
        Opponent_cycle2.GetComponent<SWS.splineMove>().enabled = false;
        Opponent_cycle3.GetComponent<SWS.splineMove>().enabled = false;

        Sound_Three.Play();
        Count_3.SetActive(true);

        // Timeline: 3 shows at 0 s, then Number3 shows 2 at 1 s. Counting fires at 1 s, so 1 shows
        // at 2 s. GO fires at 2 s, so Go shows at 3 s. Activate fires at 3 s, so MyGo starts the
        // race at 4 s.
        StartCoroutine(Number3());
        Invoke("Counting", 1);
        Invoke("GO", 2);
        Invoke("Activate", 3);







    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Counting()
    {
        
        StartCoroutine(Number2());
    }

    public void GO()
    {
        StartCoroutine(Number1());
    }
  
    public void Activate()
    {
        StartCoroutine(MyGo());
    }



    IEnumerator Number3()
    {
      
        yield return new WaitForSeconds(1);
        Sound_Two.Play();
        Count_3.SetActive(false);
        Count_2.SetActive(true);


    }

    IEnumerator Number2()
    {
        yield return new WaitForSeconds(1);
        Sound_One.Play();
        Count_2.SetActive(false);
        Count_1.SetActive(true);
        

    }

    IEnumerator Number1()
    {
        yield return new WaitForSeconds(1); 
        Sound_Go.Play();
        Count_1.SetActive(false);
        Go.SetActive(true);
    
    }

    IEnumerator MyGo()
    {
        yield return new WaitForSeconds(1);
      
       

        Go.SetActive(false);
        // Driving input returns only here, one second after Go appears, at the same moment the
        // opponents start following their splines.
        GetComponent<RCCCarControllerV2>().enabled = true;

       

        Opponent_cycle1.GetComponent<SWS.splineMove>().enabled = true;
        Opponent_cycle2.GetComponent<SWS.splineMove>().enabled = true;
        Opponent_cycle3.GetComponent<SWS.splineMove>().enabled = true;



    }
}
