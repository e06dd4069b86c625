/*
 * Reads the highest unlocked level saved in PlayerPrefs and makes the matching level buttons
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelImagess : MonoBehaviour {
    public GameObject LevelsPanel;

    void Start () {
        int unlocklevel = PlayerPrefs.GetInt("levels");

        Unlock(unlocklevel);

     
    }

    void Update () {
		
	}

    void Unlock(int unlocklevel)
    {
        // Child i-1 is level i's button. For example, levels=4 enables children 1–3, and a missing
        // key reads 0, so nothing is enabled.
        for (int i = 2; i <= unlocklevel && i <= LevelsPanel.transform.childCount; i++)
        {
            LevelsPanel.transform.GetChild(i - 1).GetComponent<Button>().interactable = true;
        }
    }
}
