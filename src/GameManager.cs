/*
 * Runs one battle from briefing to result. Start reads GlobalInfo.levelnumber (1 to 5) and enables
 * that level's mission. It places the small ship (levels 1-2) or the big ship (3-5), aims the
 * follow camera and sets the clock; a coroutine then ends the 15-second briefing unless Skip ends
 * it sooner. Each frame, Update drains the two fire-button cooldowns, sets zoom from the slider,
 * copies ship health to the bar and counts the clock down, checking in order for a win (childcount
 * 0), a loss by health and a loss by time. State is shared with other scripts through GlobalInfo
 * statics and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using GlobalScripts;
using YunBu;
using ArabicSupport;

public class GameManager : MonoBehaviour
{
    public GameObject Lisenter;
    public UISprite firebutton;
    public UISprite multifirebutton;
    public GameObject smallMyship, bigMyship, ingame, missionCom, complete, missionFail, pauseMenu;
    /// <summary>
    /// Local offsets used by CameraTrans when the camera is parented under the ship's CameraParent
    /// in the fixed view.
    /// </summary>
    public Vector3 smallShipCamerapos = new Vector3(0, 0.15f, -0.35f);
    public Vector3 bigShipCamerapos = new Vector3(0, 0.2f, -0.4f);
    /// <summary>
    /// Both start false, so each fire button must drain its fill before the first shot is allowed.
    /// </summary>
    bool isShellReady, isMultiShellReady;
    public GameObject slight;
    public UISlider slider;
    public Camera NGUIcamera;
    public UISprite myHealth;
    public GameObject[] Mission;
    public Transform[] myshippos;
    public int[] MissionNumber;
    /// <summary>
    /// Seconds of scaled game time between the win condition and the success panel; Update counts
    /// it down.
    /// </summary>
    float completeTime = 3f;
    /// <summary>
    /// Targets left in the mission, seeded from MissionNumber in Start. It is static, so it can be
    /// read and changed without a reference to this component, and the win branch runs once it
    /// reaches 0.
    /// </summary>
    public static int childcount;
    /// <summary>
    /// True while the pointer ray from the NGUI camera hits any collider.
    /// </summary>
    public static bool isslider = false;
    /// <summary>
    /// The ship child that the camera is parented to in the fixed view; the arrow buttons rotate
    /// it.
    /// </summary>
    Transform CameraTransParent;

    /// <summary>
    /// The level this scene was loaded for. It is kept apart from GlobalInfo.levelnumber, which the
    /// win branch advances; Replay compares the two.
    /// </summary>
    int levelnumber;
    GameObject Tcontroller;
    Transform shippos;

    float secTime;
    public UILabel timelabel;
    public GameObject mainNGUIcamera;
    bool isnextlevel;
    public GameObject[] briefingLabel;
    public GameObject briefingcamera;
    public static GameManager instance;

    public GameObject BrieGuide, ContrGuide;

    /// <summary>
    /// admobflag makes the win or loss handling run once per scene, even though its branch is
    /// entered on every frame.
    /// </summary>
    bool admobflag = true, admobflag1 = true;

    void Start()
    {

        if (PlayerPrefs.GetInt("Guide") == 0)
        {
            BrieGuide.SetActive(true);
        }

        if (GlobalInfo.isSound)
        {
            Lisenter.transform.position = mainNGUIcamera.transform.position + new Vector3(1, 1, 1);
        }

        YunBuAdManager.Instance.HideBanner();
        // These statics persist across scene loads, so each is reset here; otherwise pause, start
        // and shot state from the previous battle would carry into this one.
        GlobalInfo.cameraFlag = false;
        GlobalInfo.cameraTrans = false;
        GlobalInfo.isPause = false;
        GlobalInfo.isStartlauch = false;
        GlobalInfo.isstart = false;
        levelnumber = GlobalInfo.levelnumber;
        Tcontroller = GameObject.Find("Controller");
        // briefingLabel, Mission, myshippos and MissionNumber are all indexed by level minus one,
        // so a level outside their range throws IndexOutOfRangeException.
        briefingLabel[levelnumber - 1].SetActive(true);
        if (levelnumber == 1)
        {

            Mission[0].SetActive(true);
            shippos = myshippos[0];
            childcount = MissionNumber[0];
            smallMyship.SetActive(true);
            smallMyship.transform.position = shippos.position;
            smallMyship.transform.rotation = shippos.rotation;
            Camera.main.transform.rotation = smallMyship.transform.rotation;
            // CameraParent and CameraPosition are looked up as named children of the active ship;
            // renaming either makes Find return null and the next access throws.
            CameraTransParent = GameObject.Find(smallMyship.name + "/CameraParent").transform;
            Camera.main.transform.GetComponent<SmoothFollow>().target = GameObject.Find(smallMyship.name + "/CameraPosition").transform;
            // Levels 1 and 2 get 90 seconds, levels 3 and 4 get 120, and level 5 gets 150.
            secTime = 90;
            // The controller stays hidden during the briefing; ActionCamera or Skip turns it back
            // on.
            Tcontroller.SetActive(false);
            StartCoroutine(ActionCamera());
            StartCoroutine(actionlabel());

        }
        else if (levelnumber == 2)
        {

            Mission[1].SetActive(true);
            shippos = myshippos[1];
            childcount = MissionNumber[1];
            smallMyship.SetActive(true);
            smallMyship.transform.position = shippos.position;
            smallMyship.transform.rotation = shippos.rotation;
            Camera.main.transform.rotation = smallMyship.transform.rotation;
            CameraTransParent = GameObject.Find(smallMyship.name + "/CameraParent").transform;
            Camera.main.transform.GetComponent<SmoothFollow>().target = GameObject.Find(smallMyship.name + "/CameraPosition").transform;
            secTime = 90;
            Tcontroller.SetActive(false);
            StartCoroutine(ActionCamera());
            StartCoroutine(actionlabel());
        }
        else if (levelnumber == 3)
        {

            Mission[2].SetActive(true);
            bigMyship.SetActive(true);
            shippos = myshippos[2];
            childcount = MissionNumber[2];
            bigMyship.transform.position = shippos.position;
            bigMyship.transform.rotation = shippos.rotation;
            Camera.main.transform.rotation = bigMyship.transform.rotation;
            CameraTransParent = GameObject.Find(bigMyship.name + "/CameraParent").transform;
            Camera.main.transform.GetComponent<SmoothFollow>().target = GameObject.Find(bigMyship.name + "/CameraPosition").transform;
            secTime = 120;
            Tcontroller.SetActive(false);
            StartCoroutine(ActionCamera());
            StartCoroutine(actionlabel());
        }
        else if (levelnumber == 4)
        {

            Mission[3].SetActive(true);
            bigMyship.SetActive(true);
            // Starting the coroutines before placing the ship does no harm, because each one waits
            // before touching anything.
            Tcontroller.SetActive(false);
            StartCoroutine(ActionCamera());
            StartCoroutine(actionlabel());

            shippos = myshippos[3];
            childcount = MissionNumber[3];
            bigMyship.transform.position = shippos.position;
            bigMyship.transform.rotation = shippos.rotation;
            Camera.main.transform.rotation = bigMyship.transform.rotation;
            CameraTransParent = GameObject.Find(bigMyship.name + "/CameraParent").transform;
            Camera.main.transform.GetComponent<SmoothFollow>().target = GameObject.Find(bigMyship.name + "/CameraPosition").transform;
            secTime = 120;

        }
        else if (levelnumber == 5)
        {

            Mission[4].SetActive(true);
            bigMyship.SetActive(true);

            Tcontroller.SetActive(false);
            StartCoroutine(ActionCamera());
            StartCoroutine(actionlabel());
            shippos = myshippos[4];
            childcount = MissionNumber[4];
            bigMyship.transform.position = shippos.position;
            bigMyship.transform.rotation = shippos.rotation;
            Camera.main.transform.rotation = bigMyship.transform.rotation;
            CameraTransParent = GameObject.Find(bigMyship.name + "/CameraParent").transform;
            Camera.main.transform.GetComponent<SmoothFollow>().target = GameObject.Find(bigMyship.name + "/CameraPosition").transform;
            secTime = 150;

        }
    }

    void Update()
    {
        // Each held arrow turns the camera parent 10 degrees per second about Y; this only moves
        // the view while CameraTrans has parented the camera to it.
        if (GlobalInfo.isLeftArrow)
            CameraTransParent.transform.Rotate(0, 10 * Time.deltaTime, 0);
        if (GlobalInfo.isRightArrow)
            CameraTransParent.transform.Rotate(0, -10 * Time.deltaTime, 0);

        if (!isShellReady)
        {
            // The drain is per frame rather than per second: 0.014 empties a full fill in 72
            // frames, and the multi-shot's 0.006 empties it in 167. Update still runs at timeScale
            // 0, so the fills keep draining while paused.
            firebutton.fillAmount -= 0.014f;
            if (firebutton.fillAmount <= 0)
            {
                firebutton.fillAmount = 0;
                isShellReady = true;
            }
        }



        if (!isMultiShellReady)
        {
            multifirebutton.fillAmount -= 0.006f;
            if (multifirebutton.fillAmount <= 0)
            {
                multifirebutton.fillAmount = 0;
                isMultiShellReady = true;
            }

        }

        // A slider value of 1 gives a 60 degree field of view and 0 gives 10; 0.5 gives 60 - 50 *
        // 0.5 = 35.
        Camera.main.fieldOfView = 60 - 50 * (1 - slider.value);

        RaycastHit hit;

        Ray ray = NGUIcamera.ScreenPointToRay(Input.mousePosition);


        // The raycast's return value is ignored; only whether hit.collider was filled decides
        // isslider.
        Physics.Raycast(ray, out hit, Mathf.Infinity);

        if (hit.collider == null)
        {
            isslider = false;
        }
        else
        {
            isslider = true;
        }

        // The win check comes first, so if the last target falls on the same frame that health
        // reaches zero, the player still wins.
        if (childcount == 0)
        {
            ingame.SetActive(false);
            Tcontroller.SetActive(false);
            // The single | is a non-short-circuit OR on bools and gives the same result as ||.
            if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
            {
                smallMyship.transform.GetComponent<RadarSystem>().enabled = false;
            }
            else
            {

                bigMyship.transform.GetComponent<RadarSystem>().enabled = false;
            }

            GlobalInfo.cameraFlag = false;
            GlobalInfo.istankshell = false;
            GlobalInfo.isPause = true;
            // The success panel waits until completeTime has counted down 3 seconds of scaled
            // time. After that the block runs a single time under admobflag, and the return skips
            // the health and clock updates on that frame and every later one.
            if (completeTime < 0)
            {
                if (admobflag)
                {
                    if (GlobalInfo.isSound)
                    {
                        Lisenter.transform.position = mainNGUIcamera.transform.position;
                    }

                    // The global level is advanced so that NextLevel's reload of BattleField
                    // starts the next level. Example: winning level 2 makes it 3 and shows
                    // missionCom; winning level 5 makes it 6, which is set back to 5 and shows the
                    // final complete panel.
                    GlobalInfo.levelnumber++;
                    if (GlobalInfo.levelnumber <= 5)
                    {
                        missionCom.SetActive(true);
                        if (PlayerPrefs.GetInt("Guide") == 1)
                        {
                            YunBuAdManager.Instance.ShowInterstitial("success");
                        }
                        
                    }
                    else
                    {
                        GlobalInfo.levelnumber = 5;
                        complete.SetActive(true);

                    }

                    // Progress only ever rises. Clearing level 3 stores 3, which unlocks up to
                    // level 4 in the menu; clearing level 5 stores 5.
                    if (levelnumber >
                        PlayerPrefs.GetInt("WarShipMissile"))
                    {
                        PlayerPrefs.SetInt("WarShipMissile", levelnumber);
                    }
                    isnextlevel = true;
                    admobflag = false;
                   
                }
                return;
            }
            else
            {
                completeTime -= Time.deltaTime;
            }
        }
        else if (myHealth.fillAmount == 0)
        {
            // This branch runs when the health bar reads exactly 0. DestroyShip is switched on for
            // the active ship, which the time-out branch does not do.
            ingame.SetActive(false);
            Tcontroller.SetActive(false);

            GlobalInfo.istankshell = false;
            GlobalInfo.cameraFlag = false;

            GlobalInfo.isPause = true;

            if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
            {
                smallMyship.transform.GetComponent<RadarSystem>().enabled = false;
                smallMyship.transform.GetComponent<DestroyShip>().enabled = true;
            }
            else
            {
                bigMyship.transform.GetComponent<RadarSystem>().enabled = false;
                bigMyship.transform.GetComponent<DestroyShip>().enabled = true;
            }




            // On failure the game slows to a stop over real frames: timeScale falls by deltaTime
            // each frame until it is below 0.1. Then it freezes at 0 and the fail panel opens.
            // Once timeScale is 0, deltaTime is 0 too, so the frozen branch runs again on every
            // frame; admobflag lets the interstitial show on the first of them only.
            if (Time.timeScale < 0.1f)
            {
                if (admobflag)
                {
                    admobflag = false;
                    if (PlayerPrefs.GetInt("Guide") == 1)
                    {
                        YunBuAdManager.Instance.ShowInterstitial("failed");
                    }
                }
                Time.timeScale = 0;
                missionFail.SetActive(true);

                if (GlobalInfo.isSound)
                {
                    Lisenter.transform.position = mainNGUIcamera.transform.position;
                }
            }
            else
            {
                Time.timeScale -= Time.deltaTime;
            }



           

        }

        else if (secTime == 0)
        {
            // Time-out: the exact 0 test works because the clock below is clamped to 0 and never
            // goes negative. It slows and freezes the game like the health loss does, but leaves
            // the ship intact.
            ingame.SetActive(false);
            Tcontroller.SetActive(false);

            GlobalInfo.istankshell = false;
            GlobalInfo.cameraFlag = false;

            GlobalInfo.isPause = true;

            if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
            {
                smallMyship.transform.GetComponent<RadarSystem>().enabled = false;
            }
            else
            {
                bigMyship.transform.GetComponent<RadarSystem>().enabled = false;
            }

            if (Time.timeScale < 0.1f)
            {
                if (admobflag)
                {
                    admobflag = false;
                    if (PlayerPrefs.GetInt("Guide") == 1)
                    {
                        YunBuAdManager.Instance.ShowInterstitial("failed");
                    }
                }
                Time.timeScale = 0;

                missionFail.SetActive(true);
                if (GlobalInfo.isSound)
                {
                    Lisenter.transform.position = mainNGUIcamera.transform.position;
                }
            }
            else
            {
                Time.timeScale -= Time.deltaTime;
            }

        }


        if (GlobalInfo.levelnumber == 1 || GlobalInfo.levelnumber == 2)
        {
            // Health is copied after the checks above, so the loss check sees the value from the
            // previous frame.
            myHealth.fillAmount = smallMyship.transform.GetComponent<ShipController>().myhealthbar;
        }
        else
        {
            myHealth.fillAmount = bigMyship.transform.GetComponent<ShipController>().myhealthbar;
        }
        if (GlobalInfo.isstart)
        {
            // The clock runs only after the briefing ends. Because deltaTime is scaled, it stops
            // during pause and at the frozen end of a loss.
            secTime -= Time.deltaTime;
        }
        if (secTime <= 0)
            secTime = 0;
        // Example: 125.7 seconds floors to 125, which gives minute 2 and seconds 5, shown as
        // "02:05"; from 10 minutes up the leading zero is dropped.
        int seconds = Mathf.FloorToInt(secTime);
        int minute = seconds / 60;
        seconds = seconds % 60;
        if (minute < 10)
        {
            if (seconds >= 10)
                timelabel.text = "0" + minute.ToString() + ":" + seconds.ToString();
            else
                timelabel.text = "0" + minute.ToString() + ":0" + seconds.ToString();

        }
        else
        {
            if (seconds >= 10)
                timelabel.text = minute.ToString() + ":" + seconds.ToString();
            else
                timelabel.text = minute.ToString() + ":0" + seconds.ToString();
        }


    }



    public void TankShoot()
    {
        if (isShellReady)
        {
            // A shot only sets flags for other scripts to act on, then restarts the cooldown at a
            // full fill; a press while the fill is still draining does nothing.
            GlobalInfo.istankshell = true;
            GlobalInfo.isStartlauch = true;
            isShellReady = false;
            firebutton.fillAmount = 1;
        }
    }

    public void MultiTankShoot()
    {
        if (isMultiShellReady)
        {
            // The first multi-shot completes the first-run guide: "Guide" becomes 1 and is saved
            // at once, which hides the guide here and enables ads in later scenes.
            PlayerPrefs.SetInt("Guide", 1);
            PlayerPrefs.Save();
            ContrGuide.SetActive(false);
            GlobalInfo.isMultishell = true;
            GlobalInfo.isStartlauch = true;
            isMultiShellReady = false;
            multifirebutton.fillAmount = 1;
        }
    }

    public void NextLevel()
    {

        GlobalInfo.istankshell = false;
        // timeScale persists across scenes and the result branches leave it at 0, so it is
        // restored before loading.
        Time.timeScale = 1;
        Application.LoadLevel("BattleField");

    }

    public void Replay()
    {

        // Undoes the increment made on success so that replay reloads the level that was just won.
        // After level 5 the number was held at 5, the level just won, so it stays.
        if (isnextlevel)
        {
            // levelnumber is this scene's own copy, so a mismatch means the success branch
            // advanced the global.
            if (GlobalInfo.levelnumber != levelnumber)
            {
                GlobalInfo.levelnumber--;
            }
        }
 
        GlobalInfo.istankshell = false;
        Time.timeScale = 1;
        Application.LoadLevel("BattleField");


    }

    public void Resume()
    {
        // Undoes Pause step by step: the listener returns to the game camera, time and radar
        // restart, and the in-game controls come back.
        GlobalInfo.isPause = false;
        if (GlobalInfo.isSound)
            Lisenter.transform.position = Camera.main.transform.position;
        Time.timeScale = 1;
        if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
        {
            smallMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }
        else
        {
            bigMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }

        pauseMenu.SetActive(false);
        ingame.SetActive(true);
        Tcontroller.SetActive(true);
    }
    public void Pause()
    {
        if (PlayerPrefs.GetInt("Guide") == 1)
        {
            YunBuAdManager.Instance.ShowInterstitial("pause");
        }

        GlobalInfo.isPause = true;
        if (GlobalInfo.isSound)
        {
            Lisenter.transform.position = mainNGUIcamera.transform.position;
        }
        admobflag1 = true;
        if (admobflag1)
        {

            admobflag1 = false;
        }
        // Freezing timeScale stops physics and scaled timers, including the match clock and the
        // briefing coroutine's wait.
        Time.timeScale = 0;
        GlobalInfo.istankshell = false;
        if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
        {
            smallMyship.transform.GetComponent<RadarSystem>().enabled = false;
        }
        else
        {
            bigMyship.transform.GetComponent<RadarSystem>().enabled = false;
        }
        ingame.SetActive(false);
        Tcontroller.SetActive(false);
        pauseMenu.SetActive(true);
    }

    public void returnHome()
    {
        if (PlayerPrefs.GetInt("Guide") == 1)
        {
            YunBuAdManager.Instance.ShowInterstitial("main");
        }
        // timeScale is reset because it would otherwise stay at its current value in the menu
        // scene.
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void CameraTrans()
    {
        // Toggles between two camera modes. One is the chase view driven by SmoothFollow; the
        // other is a fixed view parented under CameraTransParent, with the offset for the ship's
        // size and a 20 degree rotation about X. Turning the fixed view off unparents the camera
        // and resumes following.
        GlobalInfo.cameraTrans = !GlobalInfo.cameraTrans;
        if (GlobalInfo.cameraTrans)
        {
            Camera.main.transform.GetComponent<SmoothFollow>().enabled = false;
            Camera.main.transform.parent = CameraTransParent;
            if (GlobalInfo.levelnumber == 1 || GlobalInfo.levelnumber == 2)
            {
                Camera.main.transform.localPosition = smallShipCamerapos;
            }
            else
            {
                Camera.main.transform.localPosition = bigShipCamerapos;
            }
            Camera.main.transform.localRotation = Quaternion.Euler(20, 0, 0);
        }
        else
        {
            Camera.main.transform.parent = null;
            Camera.main.transform.GetComponent<SmoothFollow>().enabled = true;
        }
    }

    public void Skip()
    {
        if (PlayerPrefs.GetInt("Guide") == 0)
        {
            BrieGuide.SetActive(false);
            ContrGuide.SetActive(true);
        }
        // Does the same work as ActionCamera without its 15-second wait; the coroutine is not
        // stopped, so its steps still run when the 15 seconds pass.
        GlobalInfo.isstart = true;
        briefingcamera.SetActive(false);
        mainNGUIcamera.SetActive(true);
        Tcontroller.SetActive(true);
        if (GlobalInfo.isSound)
            Lisenter.transform.position = Camera.main.transform.position;
        if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
        {
            smallMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }
        else
        {
            bigMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }
    }

    public void OnPressLeftArrow()
    {
        // The press and release handlers hold the arrow flags that Update reads on each frame.
        GlobalInfo.isLeftArrow = true;
    }

    public void OnReleaseLeftArrow()
    {
        GlobalInfo.isLeftArrow = false;
    }

    public void OnPressRightArrow()
    {
        GlobalInfo.isRightArrow = true;
    }

    public void OnReleaseRightArrow()
    {
        GlobalInfo.isRightArrow = false;
    }


    public void disableSound()
    {
        // Silences the current level's briefing voice by disabling its AudioSource.
        briefingLabel[levelnumber - 1].transform.GetComponent<AudioSource>().enabled = false;
    }

    IEnumerator actionlabel()
    {
        // The briefing label's AudioSource is enabled 0.3 seconds after Start.
        yield return new WaitForSeconds(0.3f);
        briefingLabel[levelnumber - 1].transform.GetComponent<AudioSource>().enabled = true;
    }

    IEnumerator ActionCamera()
    {
        // WaitForSeconds uses scaled time, so a pause during the briefing delays the start of the
        // match.
        yield return new WaitForSeconds(15);
        GlobalInfo.isstart = true;
        briefingcamera.SetActive(false);
        mainNGUIcamera.SetActive(true);
        Tcontroller.SetActive(true);
        if (GlobalInfo.isSound)
            Lisenter.transform.position = Camera.main.transform.position;

        if (GlobalInfo.levelnumber == 1 | GlobalInfo.levelnumber == 2)
        {
            smallMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }
        else
        {
            bigMyship.transform.GetComponent<RadarSystem>().enabled = true;
        }
    }

}
