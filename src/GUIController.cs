/*
 * Drives the main menu screens. Start sets the panels and the sound and music on/off icons from
 * the shared GlobalInfo flags, Update hides one lock image per unlocked level, and the public
 * Click methods are UI callbacks that swap which panels are active. The saved "Guide" key steers
 * the first-run flow: at 0, pressing Play and then Next shows the main, briefing and level guide
 * overlays in turn; at 1, banner ads show instead. ClickLevel passes the chosen level to the
 * battle through GlobalInfo.levelnumber.
 */
using UnityEngine;
using GlobalScripts;
using System;

public class GUIController : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject ExitMenu;
    public GameObject LevelSelect;
    public GameObject briefingMenu;
    public GameObject[] lockImage;
    public GameObject soundf;
    public GameObject soundt;
    public GameObject musicf;
    public GameObject musict;

    public GameObject Prise;
    public GameObject Setting;
    public GameObject Aboutus;

    public GameObject MainGuide;
    public GameObject LevelGuide;
    public GameObject BrieGuide;


    public const string IsGetEvaluateAward = "IsGetEvaluateAward";

    // Use this for initialization
    void Start()
    {
        Setting.SetActive(false);
        Aboutus.SetActive(false);

        // PlayerPrefs.GetInt returns 0 for a missing key, so the guide overlay appears on a fresh
        // install.
        if (PlayerPrefs.GetInt("Guide") == 0)
        {
            MainGuide.SetActive(true);
        }

        if (GlobalInfo.isSound)
        {
            soundt.SetActive(true);
            soundf.SetActive(false);
            // AudioListener.volume is global, so this mutes or unmutes every sound in the scene;
            // music has no such line here and only its icons change.
            AudioListener.volume = 1f;

        }
        else
        {
            soundt.SetActive(false);
            soundf.SetActive(true);
            AudioListener.volume = 0f;
        }

        if (GlobalInfo.isMusic)
        {
            musict.SetActive(true);
            musicf.SetActive(false);
        }
        else
        {
            musict.SetActive(false);
            musicf.SetActive(true);
        }


        // The rating prompt opens only while the award key is not 1 and the ad manager allows the
        // "showMarket" switch; if either condition fails it stays hidden.
        if (!HavedGetEvaluateAward && YunBuAdManager.Instance.CanShowSwich("showMarket"))
        {
            Prise.gameObject.SetActive(true);
        }
        else
        {
            Prise.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // "WarShipMissile" holds the highest level cleared, so saved value n unlocks levels 1 to
        // n+1, as far as there are lock images: a stored 5 (the last level cleared) opens them all.
        for (int i = 0; i < PlayerPrefs.GetInt("WarShipMissile") + 1 && i < lockImage.Length; i++)
        {
            lockImage[i].SetActive(false);
        }


    }

    public void ClickPlay()
    {
        MainMenu.SetActive(false);
        briefingMenu.SetActive(true);
        // Banner ads wait until the guide is done (value 1); a value of 0 instead swaps the main
        // guide for the briefing guide.
        if (PlayerPrefs.GetInt("Guide") == 1)
        {
             YunBuAdManager.Instance.ShowBanner(YunBu.AdView.BannerPos.Bottom, "main");
        }

        if (PlayerPrefs.GetInt("Guide") == 0)
        {
            MainGuide.SetActive(false);
            BrieGuide.SetActive(true);
        }

    }

    public void ClickNext()
    {
        // The banner from ClickPlay is hidden first, so only the level-select banner stays up.
        YunBuAdManager.Instance.HideBanner();
        if (PlayerPrefs.GetInt("Guide") == 1)
        {
            YunBuAdManager.Instance.ShowBanner(YunBu.AdView.BannerPos.Bottom, "level");
        }
        briefingMenu.SetActive(false);
        LevelSelect.SetActive(true);
        if (PlayerPrefs.GetInt("Guide") == 0)
        {
            LevelGuide.SetActive(true);
            BrieGuide.SetActive(false);
        }
    }
    public void ClickExit()
    {
        MainMenu.SetActive(false);
        ExitMenu.SetActive(true);
    }
    public void ClickBack()
    {
        LevelSelect.SetActive(false);
        MainMenu.SetActive(true);
    }
    public void ClickYes()
    {
        Application.Quit();
    }

    public void ClickNo()
    {
        ExitMenu.SetActive(false);
        MainMenu.SetActive(true);
    }

    public void ClickSound()
    {
        GlobalInfo.isSound = !GlobalInfo.isSound;
        if (GlobalInfo.isSound)
        {
            AudioListener.volume = 1f;
            soundt.SetActive(true);
            soundf.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0f;
            soundt.SetActive(false);
            soundf.SetActive(true);
        }


    }


    public void ClickLevel(UIButton uibutton)
    {
        // The button's GameObject name must be the level number, such as "3"; Convert.ToInt32
        // throws FormatException on any other text. GameManager.Start later reads this value to
        // pick the mission.
        GlobalInfo.levelnumber = Convert.ToInt32(uibutton.name);
        Application.LoadLevel("Loading");
    }




    public void ClickMusic()
    {
        GlobalInfo.isMusic = !GlobalInfo.isMusic;
        if (GlobalInfo.isMusic)
        {
            musict.SetActive(true);

            musicf.SetActive(false);
        }
        else
        {
            musict.SetActive(false);
            musicf.SetActive(true);
        }

    }

    public void ClickMore()
    {
        Aboutus.SetActive(true);
    }

    public void ClickRate()
    {
    }

    public void OnClick_btnPraise()
    {
        YunBuAdManager.Instance.GoToMarket();
        Prise.gameObject.SetActive(false);
    }


    public void Close_Praise()
    {
        Prise.gameObject.SetActive(false);
    }

    public bool HavedGetEvaluateAward
    {
        get
        {
            // Only a stored 1 counts; a missing key reads as the default 0.
            if (PlayerPrefs.GetInt(IsGetEvaluateAward, 0) == 1)
            {
                return true;
            }

            return false;
        }
    }

    public void OnClickSet()
    {
        Setting.gameObject.SetActive(true);
       
    }

    public void CloseClickSet()
    {
        Setting.gameObject.SetActive(false);
    }
}
