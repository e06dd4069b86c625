using UnityEngine;

/// <summary>
/// Holds no state, and both lifecycle methods have empty bodies.
/// </summary>
public class LevelFail : MonoBehaviour {


    // Use this for initialization
    void Start () {


		
	}
	
	// Update is called once per frame
	void Update ()
    {



    }
}
