using UnityEngine;


public class RightLevelTyreMovement_8 : MonoBehaviour
{

    /// <summary>
    /// Shows one of three tyre objects at a time. Start hides the left and right ones,
    /// OnPointerDown shows only Right_Tyre, and OnPointerUp shows only Center_Tyre again, so the
    /// right tyre is visible only while a press is held.
    /// </summary>
    public GameObject Left_Tyre;
    public GameObject Right_Tyre;
    public GameObject Center_Tyre;

    // Use this for initialization
    void Start()
    {
        Left_Tyre.SetActive(false);
        Right_Tyre.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown()
    {

        Right_Tyre.SetActive(true);
        Left_Tyre.SetActive(false);
        Center_Tyre.SetActive(false);


    }
    public void OnPointerUp()
    {

        Left_Tyre.SetActive(false);
        Center_Tyre.SetActive(true);
        Right_Tyre.SetActive(false);



    }
}
