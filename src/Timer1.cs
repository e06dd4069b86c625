/*
 * Counts a level's time limit down each frame and shows it as a three-digit number. When the shown
 * text reaches 000 it activates game_over and freezes the game. Start picks the limit from
 * main_menu.levelNo before the first Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer1 : MonoBehaviour
{
    public GameObject game_over;
    float my_time;
    public Text time;

    // Use this for initialization
    void Start ()
    {
        // Time.timeScale is global, so a 0 left by an earlier game over would otherwise keep this
        // scene frozen.
        Time.timeScale = 1;
        TimeSetting();

    }
	
	// Update is called once per frame
	void Update ()
    {
        my_time = my_time - (Time.deltaTime);
       time.text = my_time.ToString("000");
		 // The format rounds, so the text reads 000 once my_time drops below 0.5; for example 0.6
		 // shows 001 and 0.4 shows 000.
		 if (time.text == "000")
        {
            game_over.SetActive(true);
            Time.timeScale = 0;
        }
     }


    void TimeSetting()
    {

        // Levels 1–3 get 60 seconds, 4–7 get 100 and 8–10 get 110. Any other levelNo leaves
        // my_time at its default of 0.
        if (main_menu.levelNo == 1)
        {
            my_time = 60;
        }
        
        if (main_menu.levelNo == 2)
        {
            my_time = 60;
        }

        if (main_menu.levelNo == 3)
        {
            my_time = 60;
        }

        if (main_menu.levelNo == 4)
        {
            my_time = 100;
        }

        if (main_menu.levelNo == 5)
        {
            my_time = 100;
        }

        if (main_menu.levelNo == 6)
        {
            my_time = 100;
        }

        if (main_menu.levelNo == 7)
        {
            my_time = 100;
        }

        if (main_menu.levelNo == 8)
        {
            my_time = 110;
        }

        if (main_menu.levelNo == 9)
        {
            my_time = 110;
        }

        if (main_menu.levelNo == 10)
        {
            my_time = 110;
        }

    }
}
