using UnityEngine;

public class wheelmove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turns 15 degrees about local Y per frame, so spin speed follows frame rate, e.g. 900°/s
        // at 60 fps.
        transform.Rotate(0, 15, 0);
    }
}
