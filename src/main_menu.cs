/*
 * Drives the main menu's panels. It switches between the menu, the level selection, the more
 * dialog and the quit dialog, toggles global audio pause, and triggers ad calls through
 * AdsManager.Instance. The level_N buttons record the chosen level in the static levelNo, load
 * scene 2 and request an interstitial. Each panel change hides one GameObject and shows another,
 * so the panel fields must all be assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class main_menu : MonoBehaviour
{

    public GameObject loading;
    public GameObject Main_menu;
    public GameObject soundON;
    public GameObject soundOFF;
    public GameObject quitshow;
    public bool quitbool;
    public GameObject selection;
    public GameObject moreDlg;
    /// <summary>
    /// Static, so the value survives the scene load. Timer1 reads it to pick the time limit, and
    /// levelunlock reads it to save progress.
    /// </summary>
    public static int levelNo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Escape closes the more dialog if it is open; otherwise it goes through quit, which
            // toggles the quit dialog.
            if (!moreDlg.activeSelf)
            {
                quit();
            }
            else
            {
                cancelbtn();
            }

        }


    }
    public void more()
    {
        Main_menu.SetActive(false);
        moreDlg.SetActive(true);
        GetComponent<AudioSource>().Play();

    }

    public void back()
    {
        selection.SetActive(false);
        Main_menu.SetActive(true);
        GetComponent<AudioSource>().Play();
    }
    IEnumerator myloading()
    {
        yield return new WaitForSeconds(0.5f);
        Main_menu.SetActive(true);
    }



    public void soundon()
    {
        // soundon pauses all audio and shows the soundOFF object, while soundof does the reverse
        // and plays this object's AudioSource.
        AudioListener.pause = true;
        soundOFF.SetActive(true);
        soundON.SetActive(false);
    }

    public void soundof()
    {
        AudioListener.pause = false;
        soundON.SetActive(true);
        soundOFF.SetActive(false);
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().Play();
    }

    public void tryitBtn()
    {
        // Opens an external store listing in the platform's browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
    }

    public void cancelbtn()
    {
            Main_menu.SetActive(true);
            moreDlg.SetActive(false);
    }

    public void quit()
    {
        // quitbool tracks whether the quit dialog is open. The first call opens it and requests
        // banner and native ads, and the next call closes it again.
        if (!quitbool)
        {
            quitshow.SetActive(true);
            Main_menu.SetActive(false);
            quitbool = true;
            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.showNativeAds();
            AdsManager.Instance.QuitApplovinHeyzappUnity();
        }
        else
        if (quitbool)
        {
            quitshow.SetActive(false);
            Main_menu.SetActive(true);
            quitbool = false;
        }
    }

    public void quityes()
    {
        Application.Quit();
    }

    /// <summary>
    /// Closes the quit dialog and resets quitbool, so the next Escape opens it again.
    /// </summary>
    public void quitno()
    {
        quitshow.SetActive(false);
        Main_menu.SetActive(true);
        quitbool = false;
    }


    public void play()
    {
        Main_menu.SetActive(false);
        selection.SetActive(true);
        GetComponent<AudioSource>().Play();
    }

    public void level_1()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        // Every level uses scene index 2. Only levelNo tells the loaded scene which level was
        // picked.
        Application.LoadLevel(2);

        levelNo = 1;
        AdsManager.Instance.ShowInterstitial();

    }

    public void level_2()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 2;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_3()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 3;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_4()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 4;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_5()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 5;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_6()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 6;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_7()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 7;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_8()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 8;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_9()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 9;
        AdsManager.Instance.ShowInterstitial();
    }

    public void level_10()
    {
        loading.SetActive(true);
        selection.SetActive(false);
        Application.LoadLevel(2);
        levelNo = 10;
        AdsManager.Instance.ShowInterstitial();
    }
}
