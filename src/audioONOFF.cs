/*
 * Pauses every AudioListener sound while this object is enabled and resumes it when disabled,
 * recording the state in the static isSound.
 */
using UnityEngine;

public class audioONOFF : MonoBehaviour {
    public static bool isSound;

    void OnEnable()
    {
        // audio off
        AudioListener.pause = true;
        isSound = true;
    }

    void OnDisable()
    {
        // audio on
        AudioListener.pause = false;
        isSound = false;
    }
}
