/*
 * Runs the game's menus, HUD and result screens around one shared value,
 * GameManager.Instance.mainstate. Button handlers mostly just set that state, play a click and
 * load scenes. Update then compares the state with which panel is visible and switches panels when
 * they differ. It also runs the survival countdown and the Escape-key navigation. Progress lives
 * in PlayerPrefs: coins under "Coins", gun purchases under "GunUnlock1" to "GunUnlock3", campaign
 * progress under "UnlockedLevels", health kits under "Kits" and the survival record under
 * "bestkills". Scenes are loaded by build index or by name, and several branches depend on fixed
 * indices such as 3 to 13.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Other scripts reach the fields and handlers here through the static Instance, and many handlers
/// also call Instance on themselves.
/// </summary>
public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this with no check. If more than one GUIManager wakes, Instance points at the
    /// last one to wake.
    /// </summary>
    private static GUIManager instance;


    private Animation anim;
    public Image ECG;
    public GameObject failed, failedsur;
    public GameObject Movetosafe, headshot;
    /// <summary>
    /// UseHealth hides Health2 while two kits remain and Health1 otherwise, so the two icons mirror
    /// the kit count from 2 down to 0.
    /// </summary>
    public GameObject Health1, Health2, HealthFullMsg, GetEnergyPack;
    public Text HealthPercentage, Instructiontext, GettoBasetext;

    #region Constructor
    public bool meKilled = false;
    /// <summary>
    /// InstructionsOff sets this to true, and nothing in this class sets it back to false.
    /// </summary>
    public bool Isplaying = false;
    public bool hittingOnTarget = false;


    /// <summary>
    /// Set to true by OnOptions, OnRestart, OnPause, GameOver and MissionComplete, and to false by
    /// OnResume and BackinGame. This class only writes it.
    /// </summary>
    public bool StopScene=false;

    /// <summary>
    /// True between OnOptions and BackinGame or BackTOMenu.
    /// </summary>
    public bool Inoptions;
    public GameObject instructions;
    public GameObject LoadingImg;
    public GameObject zoomManager;
    public GameObject Zoomimg, comingSoon, HeadShotmsg;

    /// <summary>
    /// These are the top-level panels Update toggles. For every state it handles, Update turns on
    /// one panel and turns the others off, and the QUIT state keeps mainMenuObj visible behind
    /// quitObj.
    /// </summary>
    public GameObject mainMenuObj, gameHUDObj, pauseObj, gameOverObj, OptionsObj, quitObj, startObj, MissioncompleteObj, healthSlider, Weaponpanel, LevelPanel, ModePanel;
    public GameObject Bomb, joystick;
    /// <summary>
    /// The level picker pages lvlpanel1 to lvlpanel10 are stepped one at a time by the lvlAr
    /// handlers, and SelectLevel loads the level whose page is active. The weapon pages Wppanel1 to
    /// Wppanel4 are stepped by the WepAr handlers, which set GunNumber to the page's zero-based
    /// position.
    /// </summary>
    public GameObject lvlpanel1, lvlpanel2, lvlpanel3, lvlpanel4, lvlpanel5, lvlpanel6, lvlpanel7, lvlpanel8, lvlpanel9, lvlpanel10, Wppanel1, Wppanel2, Wppanel3, Wppanel4;
    public Slider touchslid;
    public static GUIManager Instance { get { return instance; } }
    #endregion

    #region Reguler

    void Awake()
    {
        instance = this;
        // Puts time back to normal speed whenever this object wakes, so a scene entered after
        // timeScale was changed does not start slowed.
        Time.timeScale = 1;

        // Keeps the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Seconds left in survival mode. Survival() sets it to 120, and Update counts it down only in
    /// build index 13 while the state is GAME.
    /// </summary>
    public float SurvivalTime;
    public Text SurvivalText;
    public GameObject Surtimet;
    private float panelTime;
    public int what, j;
    /// <summary>
    /// Number of campaign levels open, read from "UnlockedLevels" in Start. MissionComplete raises
    /// it in memory only, so the lock icons change only when Start runs again.
    /// </summary>
    public int Levels;
    #endregion
   
    #region recordwork
    /// <summary>
    /// Zero-based campaign level, set by level1 to level10 (0 to 9) and advanced by NextMission.
    /// MissionComplete compares it with "UnlockedLevels" minus 1.
    /// </summary>
    public int levelNum; 
    #endregion

    #region weaponunlock
    /// <summary>
    /// lockN and ulockN form a pair per level. Start sets the lock icons, and levelSelect shows
    /// ulockN exactly when lockN is hidden.
    /// </summary>
    public GameObject lock1, lock2, lock3, lock4, lock5, lock6, lock7, lock8, lock9, lock10, ulock1, ulock2, ulock3, ulock4, ulock5, ulock6, ulock7, ulock8, ulock9, ulock10;
    public Text MenuCoins, WeaponCoins;
    public GameObject Sam47lock, Sam47buy, Sam47select, Colt15lock, Colt15buy, Colt15select, SR70lock, SR70buy, SR70select, Purchased, Nocoin;
    /// <summary>
    /// Zero-based index of the weapon page last moved to, 0 to 3. It is only held in memory here.
    /// </summary>
    public int GunNumber;
    private int unlocking;

    /// <summary>
    /// Restores the shop buttons for the three purchasable guns from their GunUnlock keys. A key
    /// that was never written reads as 0, so that gun keeps its lock and buy buttons.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("GunUnlock1") == 1)
        {
            Sam47lock.SetActive(false);
            Sam47buy.SetActive(false);
            Sam47select.SetActive(true);
        }

        if (PlayerPrefs.GetInt("GunUnlock2") == 1)
        {
            Colt15lock.SetActive(false);
            Colt15buy.SetActive(false);
            Colt15select.SetActive(true);
        }

        if (PlayerPrefs.GetInt("GunUnlock3") == 1)
        {
            SR70lock.SetActive(false);
            SR70buy.SetActive(false);
            SR70select.SetActive(true);
        }
        // Defaults to 3 unlocked levels when nothing is stored, as MissionComplete does. Level N's
        // lock icon shows when N is more than that count.
        Levels = PlayerPrefs.GetInt("UnlockedLevels", 3);
        // With the default of 3, locks at i = 0, 1, 2 are hidden, since 1, 2, 3 > 3 is false.
        // Locks 4 to 10 are shown.
        GameObject[] locks = { lock1, lock2, lock3, lock4, lock5, lock6, lock7, lock8, lock9, lock10 };
        for (int i = 0; i < locks.Length; i++)
        {
            locks[i].SetActive(i + 1 > Levels);
        }
        anim = GetComponent<Animation>();
    }
    #endregion
    /// <summary>
    /// Closes the instruction panel and marks play as started.
    /// </summary>
    public void InstructionsOff()
    {


        instructions.SetActive(false);
        Isplaying = true;

    }
    #region reward
    /// <summary>
    /// Adds 300 to the in-memory coin count on levelManager and writes the sum to "Coins" without
    /// calling Save. The stored value therefore becomes coins02 plus the reward, whatever "Coins"
    /// held before.
    /// </summary>
    public void Reawrd()
    {
        levelManager.Instance.coins02 = levelManager.Instance.coins02 + 300;
        PlayerPrefs.SetInt("Coins", levelManager.Instance.coins02);
    }
    /// <summary>
    /// Same as Reawrd with 50 coins.
    /// </summary>
    public void HeadShotReward()
    {
        levelManager.Instance.coins02 = levelManager.Instance.coins02 + 50;
        PlayerPrefs.SetInt("Coins", levelManager.Instance.coins02);
    }
    /// <summary>
    /// Same as Reawrd with 20 coins.
    /// </summary>
    public void bodyShotReward()
    {
        levelManager.Instance.coins02 = levelManager.Instance.coins02 + 20;
        PlayerPrefs.SetInt("Coins", levelManager.Instance.coins02);
    } 
    #endregion

    #region Slots
    /// <summary>
    /// "Slot1" holds a build index, and 0, which is also what a missing key returns, counts as an
    /// empty slot. In that case nothing happens. Otherwise the menu music pauses, the scene load is
    /// requested, the loading image shows and the state moves to GAME.
    /// </summary>
    public void LoadSlot1()
    {
        if (PlayerPrefs.GetInt("Slot1", 0).Equals(0))
        {
            return;
        }
        else
        {
            SoundManager.Instance.m1[0].Pause();
            // The scene switch takes effect after this frame, so the lines after it still run on
            // the current scene's objects.
            Application.LoadLevel(PlayerPrefs.GetInt("Slot1"));
            LoadingImg.SetActive(true);

            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        }


    }
    /// <summary>
    /// Same as LoadSlot1 using the key "Slot2".
    /// </summary>
    public void LoadSlot2()
    {
        if (PlayerPrefs.GetInt("Slot2", 0).Equals(0))
        {
            return;
        }
        else
        {
            SoundManager.Instance.m1[0].Pause();
            Application.LoadLevel(PlayerPrefs.GetInt("Slot2"));
            LoadingImg.SetActive(true);

            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        }


    }
    /// <summary>
    /// Same as LoadSlot1 using the key "Slot3".
    /// </summary>
    public void LoadSlot3()
    {
        if (PlayerPrefs.GetInt("Slot3", 0).Equals(0))
        {
            return;
        }
        else
        {
            SoundManager.Instance.m1[0].Pause();
            Application.LoadLevel(PlayerPrefs.GetInt("Slot3"));
            LoadingImg.SetActive(true);

            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        }
    }
    /// <summary>
    /// Same as LoadSlot1 using the key "Slot4".
    /// </summary>
    public void LoadSlot4()
    {
        if (PlayerPrefs.GetInt("Slot4", 0).Equals(0))
        {
            return;
        }
        else
        {
            SoundManager.Instance.m1[0].Pause();
            Application.LoadLevel(PlayerPrefs.GetInt("Slot4"));
            LoadingImg.SetActive(true);

            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        }
    }
    /// <summary>
    /// Same as LoadSlot1 using the key "Slot5".
    /// </summary>
    public void LoadSlot5()
    {
        if (PlayerPrefs.GetInt("Slot5", 0).Equals(0))
        {
            return;
        }
        else
        {
            SoundManager.Instance.m1[0].Pause();
            Application.LoadLevel(PlayerPrefs.GetInt("Slot5"));
            LoadingImg.SetActive(true);

            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        }
    }
    #endregion

    #region Health
    /// <summary>
    /// Heals 50 from a kit, clamped to 100. For example, energy 70 with 2 kits becomes 120, is
    /// clamped to 100, hides Health2, leaves 1 kit and shows "100%". At 100 or more, or with no
    /// kits, a message shows instead and MsgDeactive hides it after 2 seconds.
    /// </summary>
    public void UseHealth()
    {
        if (energymenager.Instance.playerenergy < 100)
        {
            if (energymenager.Instance.HealthKits > 0)
            {
                // Pauses the same clip OnResume starts when energy is 30 or less.
                SoundManager.Instance.s1[2].Pause();
                energymenager.Instance.playerenergy += 50;
                if (energymenager.Instance.playerenergy > 100)
                {
                    energymenager.Instance.playerenergy = 100;

                }
                // The icon is chosen before the decrement below, so the check sees the count the
                // kit was taken from.
                if (energymenager.Instance.HealthKits == 2)
                {
                    Health2.SetActive(false);
                }
                else
                {
                    Health1.SetActive(false);
                }
                energymenager.Instance.HealthKits--;
                HealthPercentage.text = energymenager.Instance.playerenergy + "%";
            }
            else
            {
                GetEnergyPack.SetActive(true);
                Invoke("MsgDeactive", 2f);
            }
        }
        else
        {
            HealthFullMsg.SetActive(true);
            Invoke("MsgDeactive", 2f);

        }

    } 
    #endregion

    #region zoomManager
    /// <summary>
    /// Turns the zoom object on first, then calls GetZoom half a second later by its method name.
    /// Renaming GetZoom would make the Invoke silently do nothing.
    /// </summary>
    public void ZoomManagerOn()
    {
        zoomManager.SetActive(true);
        Invoke("GetZoom",.5f);
    }
    public void GetZoom()
    {
        zoommanager.Instance.GetPlayer();
    } 
    #endregion

    #region coming_soon
    public void PLoicyLINK()
    {
        Application.OpenURL("https://privacy.samplestudio.example/policy");
    } 
    #endregion


    #region Ongui_btnClick

    /// <summary>
    /// Update then shows OptionsObj and requests an ad once on entry.
    /// </summary>
    public void OnOptions()
    {
        Inoptions = true;
        StopScene = true;
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.OPTIONS;
    }

    /// <summary>
    /// Returns from options straight to the in-game state rather than the menu.
    /// </summary>
    public void BackinGame()
    {
        Inoptions = false;
       
        StopScene = false;
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
    }

    public void MoreApps()
    {
        SoundManager.Instance.onButtonClick();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void share()
    {
        SoundManager.Instance.onButtonClick();
        SocialNetworks.ShareURL(" Z war: Zombie Hunter ", "https://play.google.com/store/apps/details?id=com.samplestudio.war.zombie.hunter");
    }

    private void OnRight()
    {
        right.SetActive(true);
    }

    private void OnLeft()
    {
        left.SetActive(true);
    }

    /// <summary>
    /// Thin forwarders from UI buttons to the static GunHanddle.instance.
    /// </summary>
    public void onShoot()
    {
        
        GunHanddle.instance.Shoot();
    }

    public void onZoomTog()
    {
        GunHanddle.instance.ZoomToggle();
    }

    public void OnQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// By where this class starts and stops them, m1[1] is the in-play track and m1[0] the menu
    /// track, so this swaps them. timeScale is reset before loading the scene named "main menui".
    /// </summary>
    public void OnQuitInGame()
    {
        SoundManager.Instance.onButtonClick();
        SoundManager.Instance.m1[1].Pause();
        SoundManager.Instance.m1[0].Play();
        comingSoon.SetActive(false);
        Time.timeScale = 1f;
        GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        LoadingImg.SetActive(true);
        // The state is already MENU, so Update will show the main menu panel as soon as it finds
        // it hidden.
        Application.LoadLevel("main menui");
    }
   public void soundoninquit()
    {
        SoundManager.Instance.m1[0].Play();
    }

    /// <summary>
    /// Reloads the current build index and sets the state to GAME so the HUD returns after the
    /// reload. The zoom scrollbar is reset to 0 only when zoommanager has a Slider assigned.
    /// </summary>
    public void OnRestart()
    {
        SoundManager.Instance.onButtonClick();
        GettoBasetext.text = string.Empty;
        SoundManager.Instance.m1[1].Play();
        StopScene = true;
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        if (zoommanager.Instance.Slider != null)
        {
            zoommanager.Instance.Slider.GetComponent<Scrollbar>().value = 0;
        }

    }

    /// <summary>
    /// Restarts the in-play music and returns to GAME. For example, with energy at 30 the s1[2]
    /// clip also restarts, while at 31 it stays paused.
    /// </summary>
    public void OnResume()
    {
        SoundManager.Instance.onButtonClick();
        if (energymenager.Instance.playerenergy <= 30)
        {
            SoundManager.Instance.s1[2].Play();
        }
        SoundManager.Instance.m1[1].Play();

        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        Time.timeScale = 1;
        StopScene = false;



    }

    /// <summary>
    /// Pausing here stops the audio and switches the state, which makes Update show pauseObj, but
    /// timeScale is left unchanged. The ad is requested 0.8 seconds later through a name-based
    /// Invoke.
    /// </summary>
    public void OnPause()
    {
        SoundManager.Instance.onButtonClick();

        SoundManager.Instance.m1[1].Pause();
        SoundManager.Instance.s1[2].Pause();
        SoundManager.Instance.s1[1].Pause();
        StopScene = true;
        Debug.Log("IN PAUSE");

        GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;

        // Invoke counts scaled time, so the ad only fires while timeScale is above zero.
        Invoke("ShowAd", 0.8f);


    }
    public void ShowAd()
    {
        AdsPlugin.Instance.ShowAd();
    }

    /// <summary>
    /// Update calls this when the survival timer runs out. Setting GAMEOVER below also stops the
    /// countdown branch, since that branch only runs in GAME, so it is not called again on later
    /// frames.
    /// </summary>
    public void GameOver()
    {
        SoundManager.Instance.m1[1].Pause();
        SoundManager.Instance.s1[2].Pause();
        SoundManager.Instance.s1[3].Pause();
        SoundManager.Instance.s1[5].Pause();
        SoundManager.Instance.s1[6].Pause();
        SoundManager.Instance.s1[1].Pause();

        // Update's GAMEOVER branch shows gameOverObj on every frame this state holds, because that
        // branch has no visibility check.
        StopScene = true;
        GameManager.Instance.mainstate = GameManager.MainStates.GAMEOVER;
        SoundManager.Instance.s1[3].Stop();

        if (zoommanager.Instance.Slider != null)
        {
            zoommanager.Instance.Slider.GetComponent<Scrollbar>().value = 0;
        }
        // Build index 13 is the survival scene here: it shows the kill and reward panels, every
        // other scene the failed panel.
        if (SceneManager.GetActiveScene().buildIndex.Equals(13))
        {
            Instance.failed.SetActive(false);
            Instance.failedsur.SetActive(true);
            // Bestobj is reached through Instance here and directly below. Both refer to this
            // object only while Instance is this component.
            Instance.Bestobj.SetActive(true);
            bestkill.SetActive(true);
            currentkill.SetActive(true);
            currentkilltime.SetActive(true);
            reward.SetActive(true);
        }
        else
        {
            Instance.failed.SetActive(true);
            Instance.failedsur.SetActive(false);
            bestkill.SetActive(false);
            currentkill.SetActive(false);
            currentkilltime.SetActive(false);
            reward.SetActive(false);
            Bestobj.SetActive(false);
        }
        nzomb.text = ":" + PlayerPrefs.GetInt("bestkills");
        nzomb1.text = ":" + energymenager.Instance.currentkills;
        Reawrdsurl.text = ":" + PlayerPrefs.GetInt("Reward");
        // Copies the stored record and reward into energymenager, using 0 when the keys were never
        // written.
        energymenager.Instance.bestkills = PlayerPrefs.GetInt("bestkills", 0);
        energymenager.Instance.rewardSurvl = PlayerPrefs.GetInt("Reward", 0);
        Debug.Log("best kills " + energymenager.Instance.bestkills);
        // A new record is written only when strictly greater. For example, 12 kills against a
        // stored 9 writes 12, while 9 against 9 leaves it alone.
        if (energymenager.Instance.currentkills > energymenager.Instance.bestkills)
        {
            PlayerPrefs.SetInt("bestkills", energymenager.Instance.currentkills);
            energymenager.Instance.bestkills = energymenager.Instance.currentkills;
        }
        // Flushes every PlayerPrefs change made so far, including coins written without a Save
        // elsewhere.
        PlayerPrefs.Save();
        Debug.Log("best kills  bad men " + energymenager.Instance.bestkills);
        Invoke("ShowAdGO", 0.8f);


    }

    public void ShowAdGO()
    {
        AdsPlugin.Instance.ShowAd();
    }

    public void GunSwitch()
    {
        GunHanddle.instance.SwitchGun();
    }

    /// <summary>
    /// Awards 300 coins, resets the joystick so no held direction carries over, switches to menu
    /// music and stores the current kit count under "Kits" for the next level. The state change
    /// makes Update show MissioncompleteObj once.
    /// </summary>
    public void MissionComplete()
    {
        Reawrd();
        joystick.gameObject.GetComponent<CnControls.SimpleJoystick>().ResetVal();
        SoundManager.Instance.m1[1].Pause();
        SoundManager.Instance.m1[0].Play();
        SoundManager.Instance.s1[2].Pause();
        SoundManager.Instance.s1[1].Pause();
        StopScene = true;

        // Changes the in-memory count only. The persisted progress is the "UnlockedLevels" write
        // below.
        Levels += 1;
        PlayerPrefs.SetInt("Kits", energymenager.Instance.HealthKits);
        GameManager.Instance.mainstate = GameManager.MainStates.MISSIONCOMPLETE;

        // Unlocks one more level only when finishing the highest open level or beyond. With the
        // default 3, finishing levelNum 2 gives 2 >= 2 and stores 4. Replaying levelNum 0 gives 0
        // >= 2, which is false, so nothing changes.
        if (levelNum >= PlayerPrefs.GetInt("UnlockedLevels", 3) - 1)
        {
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 3) + 1);
        }

        // Sets ZombieText from the build index, mapping 3 to 12 onto 4, 6, 8, ..., 20, 25. Any
        // other index leaves the text as it was.
        if (Application.loadedLevel == 3)
        {
            Instance.ZombieText.text = "4";
        }
        else if (Application.loadedLevel == 4)
        {
            Instance.ZombieText.text = "6";
        }
        else if (Application.loadedLevel == 5)
        {
            Instance.ZombieText.text = "8";
        }
        else if (Application.loadedLevel == 6)
        {
            Instance.ZombieText.text = "10";
        }
        else if (Application.loadedLevel == 7)
        {
            Instance.ZombieText.text = "12";
        }
        else if (Application.loadedLevel == 8)
        {
            Instance.ZombieText.text = "14";
        }
        else if (Application.loadedLevel == 9)
        {
            Instance.ZombieText.text = "16";
        }
        else if (Application.loadedLevel == 10)
        {
            Instance.ZombieText.text = "18";
        }
        else if (Application.loadedLevel == 11)
        {
            Instance.ZombieText.text = "20";
        }
        else if (Application.loadedLevel == 12)
        {
            Instance.ZombieText.text = "25";
        }
        Invoke("ShowAdGO", 0.8f);

    }

    /// <summary>
    /// Restores normal time and swaps to in-play music. Below build index 12 it loads the next
    /// index and advances levelNum by one, so index and levelNum move together.
    /// </summary>
    public void NextMission()
    {
        SoundManager.Instance.m1[0].Pause();
        SoundManager.Instance.m1[1].Play();
        SoundManager.Instance.s1[2].Pause();
        Time.timeScale = 1;
        // Index 12 is the last campaign level and 13 the survival scene, so after either no further
        // scene is loaded and the coming-soon panel is shown instead.
        if (Application.loadedLevel >= 12)
        {
            comingSoon.SetActive(true);
        }
        else
        {
            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
            Application.LoadLevel(Application.loadedLevel + 1);
            levelNum+=1;
            LoadingImg.SetActive(true);
        }
    }

    public void OnPlay()
    {
        SoundManager.Instance.onButtonClick();
    }
    /// <summary>
    /// Starts a fresh campaign run at build index 3, the first index in MissionComplete's table,
    /// with "Kits" reset to 2.
    /// </summary>
    public void OnPlayBtn()
    {
        SoundManager.Instance.m1[0].Pause();
        LoadingImg.SetActive(true);
        PlayerPrefs.SetInt("Kits", 2);
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        SoundManager.Instance.onButtonClick();
        Application.LoadLevel(3);
    }

    /// <summary>
    /// Stores the control scheme: 0 for tilt, 1 for touch.
    /// </summary>
    public void OnTilt()
    {
        PlayerPrefs.SetInt("Controls", 0);
        Debug.Log("Tilt Settings");
    }

    public void OnTOuch()
    {
        PlayerPrefs.SetInt("Controls", 1);
        Debug.Log("Touch Settings");
    }

    public void StartLevel()
    {
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
    }

    #region back to menu

    /// <summary>
    /// Build indices 1 and 2 are treated as menu scenes, where Back returns to MENU and closes the
    /// quit dialog. In any other scene Back goes to PAUSE.
    /// </summary>
    public void BackTOMenu()
    {
        Inoptions = false;
        if(Application.loadedLevel!=1 && Application.loadedLevel != 2)
        {
            SoundManager.Instance.onButtonClick();
            GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
        }
        else
        {
            SoundManager.Instance.onButtonClick();
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
            quitObj.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// Shared timeout target for both UseHealth messages, so hiding both at once is harmless.
    /// </summary>
    public void MsgDeactive()
    {
        GetEnergyPack.SetActive(false);
        HealthFullMsg.SetActive(false);
    } 
    #endregion

    #region level_Panel
    /// <summary>
    /// Loads the scene named "LevelSurvival" and gives the timer 120 seconds. Update only counts it
    /// down while build index 13 is active, and in that scene the timer runs to game over.
    /// </summary>
    public void Survival()
    {
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        SceneManager.LoadScene("LevelSurvival");
        LoadingImg.SetActive(true);
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
        ModePanel.SetActive(false);
        SurvivalTime = 120;
    }

    /// <summary>
    /// Finds the visible level page and loads its level. The lvlAr arrows keep one page on at a
    /// time, so normally exactly one branch fires.
    /// </summary>
    public void SelectLevel()
    {
        SoundManager.Instance.m1[0].Pause();
        LoadingImg.SetActive(true);
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        if (lvlpanel1.activeSelf)
        {
            level1();
        }
        if (lvlpanel2.activeSelf)
        {
            level2();
        }
        if (lvlpanel3.activeSelf)
        {
            level3();
        }
        if (lvlpanel3.activeSelf)
        {
            level3();
        }

        if (lvlpanel4.activeSelf)
        {
            level4();
        }
        if (lvlpanel5.activeSelf)
        {
            level5();
        }
        if (lvlpanel6.activeSelf)
        {
            level6();
        }
        if (lvlpanel7.activeSelf)
        {
            level7();
        }
        if (lvlpanel8.activeSelf)
        {
            level8();
        }
        if (lvlpanel9.activeSelf)
        {
            level9();
        }
        if (lvlpanel10.activeSelf)
        {
            level10();
        }


    }
    /// <summary>
    /// Each levelN handler loads the scene named "LevelN", sets levelNum to N minus 1, shows the
    /// HUD and hides the level panel. level1 through level10 follow this pattern.
    /// </summary>
    public void level1()
    {
        levelNum = 0;
        SceneManager.LoadScene("Level1");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level2()
    {
        levelNum = 1;
        SceneManager.LoadScene("Level2");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level3()
    {
        levelNum = 2;
        SceneManager.LoadScene("Level3");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level4()
    {
        levelNum = 3;
        SceneManager.LoadScene("Level4");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level5()
    {
        levelNum = 4;
        SceneManager.LoadScene("Level5");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level6()
    {
        levelNum = 5;
        SceneManager.LoadScene("Level6");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level7()
    {
        levelNum = 6;
        SceneManager.LoadScene("Level7");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level8()
    {
        levelNum = 7;
        SceneManager.LoadScene("Level8");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level9()
    {
        levelNum = 8;
        SceneManager.LoadScene("Level9");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    public void level10()
    {
        levelNum = 9;
        SceneManager.LoadScene("Level10");
        gameHUDObj.SetActive(true);
        LevelPanel.SetActive(false);
    }
    #endregion

    #region unlockWeaponLevels
    /// <summary>
    /// First step of the menu flow: MENU, then WEAPONS here, then MODES through WeaponSelect, then
    /// LEVELS through levelSelect. WeaponBack, modeback and levelBack step back one stage each.
    /// </summary>
    public void playClick()
    {
        Time.timeScale = 1f;
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.WEAPONS;
    }
    public void WeaponBack()
    {

        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.MENU;
    }

    public void WeaponSelect()
    {

        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.MODES;
    }

    public void modeback()
    {

        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.WEAPONS;
    }

    /// <summary>
    /// Mirrors the lock icons set in Start onto their ulock counterparts, so a level shows either
    /// its lock or its unlock marker, never both.
    /// </summary>
    public void levelSelect()
    {
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.LEVELS;
        if (lock1.activeSelf)
        {
            ulock1.SetActive(false);
        }
        else
        {
            ulock1.SetActive(true);
        }

        if (lock2.activeSelf)
        {
            ulock2.SetActive(false);
        }
        else
        {
            ulock2.SetActive(true);
        }

        if (lock3.activeSelf)
        {
            ulock3.SetActive(false);

        }
        else
        {
            ulock3.SetActive(true);
        }

        if (lock4.activeSelf)
        {
            ulock4.SetActive(false);

        }
        else
        {
            ulock4.SetActive(true);
        }

        if (lock5.activeSelf)
        {
            ulock5.SetActive(false);

        }
        else
        {
            ulock5.SetActive(true);
        }


        if (lock6.activeSelf)
        {
            ulock6.SetActive(false);

        }
        else
        {
            ulock6.SetActive(true);
        }


        if (lock7.activeSelf)
        {
            ulock7.SetActive(false);

        }
        else
        {
            ulock7.SetActive(true);
        }

        if (lock8.activeSelf)
        {
            ulock8.SetActive(false);

        }
        else
        {
            ulock8.SetActive(true);
        }

        if (lock9.activeSelf)
        {
            ulock9.SetActive(false);

        }
        else
        {
            ulock9.SetActive(true);
        }

        if (lock10.activeSelf)
        {
            ulock10.SetActive(false);

        }
        else
        {
            ulock10.SetActive(true);
        }
    }

    public void levelBack()
    {
        SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.MODES;
    }

    /// <summary>
    /// WepAr1 to WepAr3 step forward from page 1 to page 4, and WepAr4 to WepAr6 step back. Each
    /// sets GunNumber to the zero-based index of the page it opens.
    /// </summary>
    public void WepAr1()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel1.SetActive(false);
        Wppanel2.SetActive(true);
        GunNumber = 1;
    }

    public void WepAr2()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel2.SetActive(false);
        Wppanel3.SetActive(true);
        GunNumber = 2;
    }

    public void WepAr3()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel3.SetActive(false);
        Wppanel4.SetActive(true);
        GunNumber = 3;
    }

    public void WepAr4()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel4.SetActive(false);
        Wppanel3.SetActive(true);
        GunNumber = 2;
    }

    public void WepAr5()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel3.SetActive(false);
        Wppanel2.SetActive(true);
        GunNumber = 1;
    }

    public void WepAr6()
    {
        SoundManager.Instance.onButtonClick();
        Wppanel2.SetActive(false);
        Wppanel1.SetActive(true);
        GunNumber = 0;
    }



    /// <summary>
    /// Costs 1500 coins, read from and written to PlayerPrefs directly. For example, 2000 coins
    /// becomes 500, "GunUnlock1" is set to 1 and the buy button turns into select. Below 1500,
    /// Nocoin shows for 1.5 seconds and nothing is charged.
    /// </summary>
    public void UnlockSam47()
    {
        if (PlayerPrefs.GetInt("Coins") >= 1500)
        {

            Sam47lock.SetActive(false);
            PlayerPrefs.SetInt("GunUnlock1", 1);
            Sam47buy.SetActive(false);
            Sam47select.SetActive(true);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1500);
            Purchased.SetActive(true);
            Invoke("Prchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            Nocoin.SetActive(true);
            Invoke("NoCoin", 1.5f);
        }
    }

    /// <summary>
    /// Same as UnlockSam47, costing 3000 coins and writing "GunUnlock2".
    /// </summary>
    public void UnlockColt15()
    {
        if (PlayerPrefs.GetInt("Coins") >= 3000)
        {
            Colt15lock.SetActive(false);
            PlayerPrefs.SetInt("GunUnlock2", 1);
            Colt15buy.SetActive(false);
            Colt15select.SetActive(true);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 3000);
            Purchased.SetActive(true);
            Invoke("Prchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            Nocoin.SetActive(true);
            Invoke("NoCoin", 1.5f);
        }
    }

    /// <summary>
    /// Same as UnlockSam47, costing 5000 coins and writing "GunUnlock3".
    /// </summary>
    public void UnlockSR70()
    {
        if (PlayerPrefs.GetInt("Coins") >= 5000)
        {
            SR70lock.SetActive(false);
            PlayerPrefs.SetInt("GunUnlock3", 1);
            SR70buy.SetActive(false);
            SR70select.SetActive(true);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 5000);
            Purchased.SetActive(true);
            Invoke("Prchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            Nocoin.SetActive(true);
            Invoke("NoCoin", 1.5f);
        }
    }


    /// <summary>
    /// Only reached through the name-based Invoke calls in the unlock handlers.
    /// </summary>
    void NoCoin()
    {
        Nocoin.SetActive(false);
    }

    void Prchased()
    {
        Purchased.SetActive(false);
    }
    #endregion

    #region LevelUlock
    /// <summary>
    /// lvlAr1 to lvlAr9 move from page N to page N+1, and lvlAr10 to lvlAr18 move back from page 10
    /// to page 1. This one also hides ulock2 while level 2's lock is showing.
    /// </summary>
    public void lvlAr1()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel1.SetActive(false);
        lvlpanel2.SetActive(true);
        if (lock2.activeSelf)
        {
            ulock2.SetActive(false);
        }
    }

    public void lvlAr2()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel2.SetActive(false);
        lvlpanel3.SetActive(true);
    }

    public void lvlAr3()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel3.SetActive(false);
        lvlpanel4.SetActive(true);
    }

    public void lvlAr4()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel4.SetActive(false);
        lvlpanel5.SetActive(true);
    }


    public void lvlAr5()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel5.SetActive(false);
        lvlpanel6.SetActive(true);
    }

    public void lvlAr6()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel6.SetActive(false);
        lvlpanel7.SetActive(true);
    }

    public void lvlAr7()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel7.SetActive(false);
        lvlpanel8.SetActive(true);
    }

    public void lvlAr8()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel8.SetActive(false);
        lvlpanel9.SetActive(true);
    }

    public void lvlAr9()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel9.SetActive(false);
        lvlpanel10.SetActive(true);
    }

    public void lvlAr10()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel10.SetActive(false);
        lvlpanel9.SetActive(true);
    }

    public void lvlAr11()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel9.SetActive(false);
        lvlpanel8.SetActive(true);
    }

    public void lvlAr12()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel8.SetActive(false);
        lvlpanel7.SetActive(true);
    }

    public void lvlAr13()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel7.SetActive(false);
        lvlpanel6.SetActive(true);
    }

    public void lvlAr14()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel6.SetActive(false);
        lvlpanel5.SetActive(true);
    }

    public void lvlAr15()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel5.SetActive(false);
        lvlpanel4.SetActive(true);
    }

    public void lvlAr16()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel4.SetActive(false);
        lvlpanel3.SetActive(true);
    }

    public void lvlAr17()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel3.SetActive(false);
        lvlpanel2.SetActive(true);
    }

    public void lvlAr18()
    {
        SoundManager.Instance.onButtonClick();
        lvlpanel2.SetActive(false);
        lvlpanel1.SetActive(true);
    }
    #endregion

    #region Survival_level

    public int enemycounter;
    /// <summary>
    /// left and right are only turned on by OnRight and OnLeft. The best, current, time and reward
    /// objects are toggled by GameOver depending on the scene.
    /// </summary>
    public GameObject Survivapl, Rewobj, left, right, Bestobj, bestkill, currentkill, currentkilltime, reward;
    public Text ZombieText;
    public Text nzomb, nzomb1, Reawrdsurl;
    #endregion

    /// <summary>
    /// Refreshes both coin labels from PlayerPrefs each frame, so purchases and rewards appear
    /// without further calls.
    /// </summary>
    void Update()
    {
        MenuCoins.text = ":" + PlayerPrefs.GetInt("Coins");
        WeaponCoins.text = ":" + PlayerPrefs.GetInt("Coins");
        // Index 13 is the survival scene, where the timer object is kept shown and counts down
        // while in game; game over comes when it runs out.
        if (SceneManager.GetActiveScene().buildIndex.Equals(13))
        {
            Surtimet.SetActive(true);
            if (GameManager.Instance.mainstate == GameManager.MainStates.GAME)
            {
                SurvivalTime -= Time.deltaTime;
                // The display floors at 0 and truncates. For example, 0.4 seconds left shows 0,
                // and -0.02 is clamped by Max to 0.
                SurvivalText.text = ((int)Math.Max(SurvivalTime, 0)).ToString();
                if (SurvivalTime <= 0)
                {
                    GameOver();
                }
            }
        }

        // Pressing Delete wipes every PlayerPrefs key, including coins, gun and level unlocks,
        // kits and records, then saves at once.
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("Cleared");
        }


        // The else-if chain lets one Escape press move the state only one step: MENU to QUIT, QUIT
        // to MENU, GAME to PAUSE, and OPTIONS or LOAD to MENU. Other states ignore Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MENU)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.QUIT)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
            quitObj.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.GAME)
        {
            Debug.Log("ingame");
            // OnPause sets PAUSE again and also stops the audio and schedules the ad, so it has to
            // be called as well as setting the state.
            GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
            OnPause();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.LOAD)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        }

        // Most branches check that their target panel is hidden, so each switch happens once per
        // state change. The PAUSE and GAMEOVER branches have no such check and re-apply their
        // panels every frame.
        if (GameManager.Instance.mainstate == GameManager.MainStates.MENU && !mainMenuObj.activeSelf)
        {
            startObj.SetActive(false);
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(true);
            Weaponpanel.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            OptionsObj.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.GAME && !gameHUDObj.activeSelf)
        {
            HeadShotmsg.SetActive(false);
            Debug.Log("Enetring times");
            gameHUDObj.SetActive(true);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            Weaponpanel.SetActive(false);
            OptionsObj.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);

        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.PAUSE)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(true);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            Weaponpanel.SetActive(false);
            OptionsObj.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.GAMEOVER)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(true);
            startObj.SetActive(false);
            Weaponpanel.SetActive(false);
            OptionsObj.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.MISSIONCOMPLETE && !MissioncompleteObj.activeSelf)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            MissioncompleteObj.SetActive(true);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            startObj.SetActive(false);
            OptionsObj.SetActive(false);
            Weaponpanel.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);
        }

        else if (GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS && !OptionsObj.activeSelf)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            OptionsObj.SetActive(true);
            ModePanel.SetActive(false);
            Weaponpanel.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
            // This ad request runs once per entry into OPTIONS because of the OptionsObj check.
            AdsPlugin.Instance.ShowAd();
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.WEAPONS && !Weaponpanel.activeSelf)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            Weaponpanel.SetActive(true);
            OptionsObj.SetActive(false);
            quitObj.SetActive(false);
            LevelPanel.SetActive(false);
            ModePanel.SetActive(false);
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELS && !LevelPanel.activeSelf)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            Weaponpanel.SetActive(false);
            LevelPanel.SetActive(true);
            OptionsObj.SetActive(false);
            quitObj.SetActive(false);
            ModePanel.SetActive(false);
        }
        else if (GameManager.Instance.mainstate == GameManager.MainStates.MODES && !ModePanel.activeSelf)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            Weaponpanel.SetActive(false);
            ModePanel.SetActive(true);
            OptionsObj.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(false);
        }

        else if (GameManager.Instance.mainstate == GameManager.MainStates.QUIT && !quitObj.activeSelf)
        {
            gameHUDObj.SetActive(false);
            // The quit dialog is layered over the main menu, so mainMenuObj stays on. Like
            // OPTIONS, it requests an ad once per entry.
            mainMenuObj.SetActive(true);
            startObj.SetActive(false);
            pauseObj.SetActive(false);
            MissioncompleteObj.SetActive(false);
            gameOverObj.SetActive(false);
            OptionsObj.SetActive(false);
            Weaponpanel.SetActive(false);
            ModePanel.SetActive(false);
            LevelPanel.SetActive(false);
            quitObj.SetActive(true);
            AdsPlugin.Instance.ShowAd();
        }
    }
}
