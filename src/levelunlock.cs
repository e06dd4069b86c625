/*
 * On enable, saves one past the current level as unlocked, but never lowers the stored value.
 */
using UnityEngine;

public class levelunlock : MonoBehaviour
{
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("levels") < main_menu.levelNo + 1)
        {
            PlayerPrefs.SetInt("levels", (main_menu.levelNo + 1));
        }
    }
    void OnDisable()
    {


    }
}
