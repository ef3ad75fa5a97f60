/*
 * Drives the game's panels. Awake finds nine panel objects by tag, and OnEnable binds GUIActions
 * and ActionContainer events to show and hide handlers. The public Listener methods are the button
 * entry points. Showing or hiding a panel also sets Time.timeScale and AudioListener.volume and
 * raises GUIActions events that switch on-screen steering and mobile input. Several handlers are
 * toggles rather than plain shows, so calling them twice restores the earlier state. Scene flow
 * goes by scene name: Level_<n>, Home, CarSelection and LevelSelection, with the level number
 * parsed from the part after the underscore.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GUIListener : MonoBehaviour
{
    /// <summary>
    /// Filled by tag in Awake. The handlers below use these references without null checks, so each
    /// tagged panel must exist in the scene.
    /// </summary>
    GameObject mobjPauseMenu;
    GameObject mobjConfirmBox;
    GameObject mobjDiedMenu;
    GameObject mobjLevelDone;
    GameObject mobjLoading;
    GameObject mobjMsgBox;
    GameObject mobjSettingsBox;
    GameObject mobjControlSettings;
    GameObject mobjUnlockCar;
    /// <summary>
    /// Static, so it persists across scene loads. It is set only while it compares equal to null,
    /// which is also the case once its object has been destroyed.
    /// </summary>
    internal static GameObject GUIinstance;

    void Awake()
    {
        InitializeVar();
    }

    void Update()
    {
        // In Unity, Escape also matches the Android back key, so the hardware back button takes
        // the same path as the on-screen back button.
        if (Input.GetKeyDown("escape"))
        {
            ListenerBackBtn();
        }
    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable. Because the events are
        // static, a handler left attached would keep firing against this object's panels after it
        // is gone.
        GUIActions.mobjActionAllHide += OnAllHide;
        GUIActions.mobjActionPauseShow += OnPauseShow;
        GUIActions.mobjActionConfirmShow += OnConfirmShow;
        GUIActions.mobjActionLoadingShow += LoadingShow;
        GUIActions.mobjActionLoadingHide += LoadingHide;
        GUIActions.mobjMsgBoxHide += HideMsgBox;
        GUIActions.mobjActionsControlShow += ShowControlBox;
        GUIActions.mobjActionsUnlockCarMsg += ShowUnlockCarMsg;
        GUIActions.mobjActionDownloadGame += OnDownloadGame;
        GUIActions.mobjActionPrivacyPolicyShow += OnPrivacyPolicy;
        GUIActions.mobjActionSettingShow += ShowSettingBox;
        GUIActions.mMsgShow += ShowMsgBox;
        ActionContainer.mobjActionObstacleHit += OnDied;
        ActionContainer.mobjMissionDone += OnMissionDone;
    }

    void OnDisable()
    {
        GUIActions.mobjActionAllHide -= OnAllHide;
        GUIActions.mobjActionPauseShow -= OnPauseShow;
        GUIActions.mobjActionConfirmShow -= OnConfirmShow;
        GUIActions.mobjActionLoadingShow -= LoadingShow;
        GUIActions.mobjActionLoadingHide -= LoadingHide;
        ActionContainer.mobjActionObstacleHit -= OnDied;
        ActionContainer.mobjMissionDone -= OnMissionDone;
        GUIActions.mobjActionSettingShow -= ShowSettingBox;
        GUIActions.mobjActionsControlShow -= ShowControlBox;
        GUIActions.mobjActionsUnlockCarMsg -= ShowUnlockCarMsg;
        GUIActions.mobjActionPrivacyPolicyShow -= OnPrivacyPolicy;
        GUIActions.mobjMsgBoxHide -= HideMsgBox;
        GUIActions.mMsgShow -= ShowMsgBox;
        GUIActions.mobjActionDownloadGame -= OnDownloadGame;
    }

    void InitializeVar()
    {
        // FindGameObjectWithTag returns only active objects, so every panel must be active when
        // this Awake runs. Hiding them is left to OnAllHide or the individual Hide methods.
        mobjPauseMenu = GameObject.FindGameObjectWithTag("PauseMenu");
        mobjDiedMenu = GameObject.FindGameObjectWithTag("Died");
        mobjLevelDone = GameObject.FindGameObjectWithTag("LevelDone");
        mobjConfirmBox = GameObject.FindGameObjectWithTag("Confirm");
        mobjLoading = GameObject.FindGameObjectWithTag("Loading");
        mobjMsgBox = GameObject.FindGameObjectWithTag("MsgBox");
        mobjSettingsBox = GameObject.FindGameObjectWithTag("Settings");
        mobjControlSettings = GameObject.FindGameObjectWithTag("ControlSettings");
        mobjUnlockCar = GameObject.FindGameObjectWithTag("UnlockMsg");
        if (GUIinstance == null)
        {
            GUIinstance = gameObject;
        }
    }

    /// <summary>
    /// Runs after the pause panel has been toggled, so it reads the new state. Paused means time
    /// and sound at zero. Resumed sets sound to the player's preference.
    /// </summary>
    internal void PauseOrResumeGame()
    {
        if (mobjPauseMenu.activeInHierarchy)
        {
            AudioListener.volume = 0f;
            Time.timeScale = 0f;
            // Raised only on the pause side, so its listeners are told about pausing but not about
            // resuming.
            GUIActions.mobjPauseShow();
        }
        else
        {
            Time.timeScale = 1f;
            if (DelegateContainer.getSoundStatus())
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }
    }

    public void ListenerDownloadGame()
    {
        GUIActions.mobjActionDownloadGame();
    }

    public void ListenerPrivacyPolicy()
    {
        GUIActions.mobjActionPrivacyPolicyShow();
    }

    public void ListenerBackBtn()
    {
        // Priority order: first close whatever panels are open; otherwise, in a Level_ scene,
        // toggle the pause menu and save; otherwise fall back to scene-based navigation.
        if (IsUiActive())
        {
            // The checks are independent ifs, so one press closes every listed panel that is open.
            // The died, level-done and confirm panels make IsUiActive true but are not closed
            // here, so back does nothing while they show.
            if (mobjPauseMenu.activeInHierarchy)
            {
                HidePause();
            }
            if (mobjUnlockCar.activeInHierarchy)
            {
                HideUnlockCarMsg();
            }
            if (mobjMsgBox.activeInHierarchy)
            {
                HideMsgBox();
            }
            if (mobjControlSettings.activeInHierarchy)
            {
                HideControlBox();
            }
            if (mobjSettingsBox.activeInHierarchy)
            {
                HideSettingsBox();
            }
        }
        else if (Application.loadedLevelName.Contains("Level_"))
        {
            GUIActions.mobjActionPauseShow();
            // Data is saved on every back-driven pause toggle, whether the menu opens or closes.
            ActionContainer.mobjSaveData();
        }
        else
        {
            BackBtnPressed();
        }
    }

    public void ListenerPauseBtn()
    {
        HideMobileIp();
        // LoadingShow toggles the loading panel rather than only showing it.
        LoadingShow();
        GUIActions.mobjActionPauseShow();
    }

    public void ListenerNextLevelBtn()
    {
        HideMobileIp();
        LoadingShow();
        ActionContainer.mobjMissionNextLevel();
        // Example: scene Level_3 splits on '_' into Level and 3, so Level_4 is loaded. A name
        // without an integer after the first underscore makes int.Parse or the index throw before
        // the load call.
        Application.LoadLevel("Level_" + (int.Parse(Application.loadedLevelName.Split(new char[] { '_' })[1]) + 1));
        LogDelegates.mdelLevelCompletedLog(GetLevelNO(), GetLevelTime(), true);
    }

    int GetLevelTime()
    {
        // Whole minutes since the scene loaded, rounded down: 150 s gives 2.5, which floors to 2.
        return (int)Mathf.Floor(Time.timeSinceLevelLoad / 60f);
    }

    int GetLevelNO()
    {
        // Same parse as the next-level path: Level_12 gives 12.
        return int.Parse(Application.loadedLevelName.Split(new char[] { '_' })[1]);
    }

    public void ListenerSettingsBtn()
    {
        ShowSettingBox();
    }

    public void ListenerResumeBtn()
    {
        HidePause();
    }

    public void ListenerRestartBtn()
    {
        ShowMobileIp();
        // Time.timeScale and AudioListener.volume keep their values across a scene load, so
        // HidePause restores normal speed and sound for the reloaded level. mobjMissionRestart
        // lets listeners such as ReposSelf reset to their start poses.
        Application.LoadLevel(Application.loadedLevel);
        ActionContainer.mobjMissionRestart();
        HidePause();
    }

    string GetLevelFailTime()
    {
        string _strTime = string.Empty;
        // Buckets the elapsed minutes into a label: 90 s is 1.5 minutes and gives "1-2 min", and 4
        // minutes or more lands in "4-5 min".
        float _fMinute = Time.timeSinceLevelLoad / 60;

        if (_fMinute < 1f)
        {
            _strTime = "0-1";
        }
        else if (_fMinute > 1 && _fMinute < 2)
        {
            _strTime = "1-2";
        }
        else if (_fMinute > 2 && _fMinute < 3)
        {
            _strTime = "2-3";
        }
        else if (_fMinute > 3 && _fMinute < 4)
        {
            _strTime = "3-4";
        }
        else
        {
            _strTime = "4-5";
        }
        return _strTime + " min";
    }

    public void ListenerMainMenuBtn()
    {
        GUIActions.mobjActionLoadingShow();
        // Leaving while the pause menu is open is logged as leaving the level; from any other
        // state nothing is logged here.
        if (mobjPauseMenu.activeInHierarchy)
        {
            LogDelegates.mdelLevelLeftLog(GetLevelNO(), GetLevelTime());
        }
        Application.LoadLevel("Home");
        ActionContainer.mobjHomeClicked();
        // With sound off, menu audio is not started and the volume is left to HidePause, which
        // sets it from the same preference.
        if (DelegateContainer.getSoundStatus())
        {
            GUIActions.mobjPlayMenuAudio();
            AudioListener.volume = 1;
        }
        HidePause();
    }

    public void ListenerPrivacyPolicy(string _strPrivacyPolicyLink)
    {
        // Overload for buttons that pass the link as a string argument; the parameterless overload
        // only raises the privacy event.
        Application.OpenURL(_strPrivacyPolicyLink);
    }

    public void ListenerSoundBtn()
    {
        // Flips the stored preference, then reads it again so the audio call and PauseOrResumeGame
        // both see the new value.
        DelegateContainer.setSoundStatus(!DelegateContainer.getSoundStatus());
        if (DelegateContainer.getSoundStatus())
        {
            GUIActions.mobjPlayMenuAudio();
        }
        else
        {
            GUIActions.mobjStopMenuAudio();
        }
        // If the pause menu is open, this keeps time stopped and volume at zero even when sound
        // was just turned on. Otherwise it applies the new preference to the volume.
        PauseOrResumeGame();
        GUIActions.mobjActionsSoundBtn();
    }

    public void ListenerRestartDieBtn()
    {
        Application.LoadLevel(Application.loadedLevel);
        ActionContainer.mobjMissionRestart();
        LogDelegates.mdelLevelFailedLog(GetLevelNO(), GetLevelTime(), true);
        // Time.timeScale persists across the reload, so HideDie resets it to 1 as well as hiding
        // the panel.
        HideDie();
    }

    public void ListenerMainMenuDieBtn()
    {
        GUIActions.mobjActionLoadingShow();
        HideDie();
        LogDelegates.mdelLevelFailedLog(GetLevelNO(), GetLevelTime(), false);
        Application.LoadLevel("Home");
    }

    public void ListenerRestartLevelDoneBtn()
    {
        LogDelegates.mdelLevelCompletedLog(GetLevelNO(), GetLevelTime(), false);
        Application.LoadLevel(Application.loadedLevel);
        HideLevelDone();
    }

    public void ListenerSteerSideChange(bool _bIsLhs)
    {
        Analytics.mLogEvent("02_GamePlay", "ControlSide", _bIsLhs ? "LeftHand" : "RightHand", 1);
        DelegateContainer.setSteerControlSideIsLhs(_bIsLhs);
        GUIActions.mobjActionSteerSideChanged();
    }

    public void ListenerControlChange(int _iCode)
    {
        // The code is stored before it is checked: 0 is arrows, 1 is accelerometer and 2 is
        // steering wheel. Any other value is still saved, but it logs nothing and leaves the car
        // flags untouched.
        DelegateContainer.setSteerControlSelected(_iCode);
        switch (_iCode)
        {
            case 0:
                Analytics.mLogEvent("02_GamePlay", "Control", "Arrow", 1);
                break;
            case 1:
                Analytics.mLogEvent("02_GamePlay", "Control", "Gyro", 1);
                break;
            case 2:
                Analytics.mLogEvent("02_GamePlay", "Control", "Steering Wheel", 1);
                break;
        }
        GameObject _objTempCar = null;
        // With no car controller in the scene, only the preference changes. In a level, the first
        // controller found is switched at once.
        if (FindObjectOfType<RCCCarControllerV2>() != null)
        {
            _objTempCar = FindObjectOfType<RCCCarControllerV2>().gameObject;
            switch (_iCode)
            {
                case 0:
                    _objTempCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                    _objTempCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                    break;
                case 1:
                    _objTempCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                    _objTempCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                    break;
                case 2:
                    _objTempCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                    _objTempCar.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
                    break;
            }
        }
        HideControlBox();
        // When the control panel was opened from settings, settings, pause and steering are all
        // restored together so play continues straight away.
        if (mobjSettingsBox.activeInHierarchy)
        {
            HideSettingsBox();
            HidePause();
            GUIActions.mobjSteeringToggleOn();
        }
        if (mobjConfirmBox.activeInHierarchy)
        {
            HideConfirmBox();
        }
    }

    public void ListenerMainMenuLevelDoneBtn()
    {
        GUIActions.mobjActionLoadingShow();
        LogDelegates.mdelLevelCompletedLog(GetLevelNO(), GetLevelTime(), false);
        Application.LoadLevel("Home");
        HideLevelDone();
    }

    public void ListenerMsgOkBtn()
    {
        HideMsgBox();
        HideUnlockCarMsg();
    }

    public void ListenerUnlockSelectCarBtn()
    {
        GameValues.mstrCarSelected = GetLatestUnlockedCarName();
    }

    /// <summary>
    /// Scans every character of the unlock string. The last '1' found wins, so the highest unlocked
    /// index is returned. Character i maps to the tagged car at i. Returns empty if nothing is
    /// marked '1'.
    /// </summary>
    string GetLatestUnlockedCarName()
    {
        string _strUnlockedCarName = string.Empty;
        GameObject[] _objCars = GameObject.FindGameObjectsWithTag("Cars");

        // Precondition: the unlock string must not be longer than the array of Cars-tagged
        // objects, or the index throws. Example: "0101" picks the car at index 3.
        for (int _iCount = 0; _iCount < DelegateContainer.getCarUnlockStatus().Length; _iCount++)
        {
            if (DelegateContainer.getCarUnlockStatus()[_iCount] == '1')
            {
                _strUnlockedCarName = _objCars[_iCount].name;
            }
        }
        return _strUnlockedCarName;
    }

    public void ListenerYesBtn()
    {
        // Saves before Application.Quit so progress is written while the app is still running.
        ActionContainer.mobjSaveData();
        Application.Quit();
    }

    public void ListenerNoBtn()
    {
        HideConfirmBox();
    }

    public void ListenerRateUsBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.welvedor.bussimulator&hl=en");
    }

    void HideConfirmBox()
    {
        mobjConfirmBox.SetActive(false);
    }

    public void OnAllHide()
    {
        // Only deactivates the panels; time scale, volume and the steering events are left as they
        // are.
        mobjPauseMenu.SetActive(false);
        mobjDiedMenu.SetActive(false);
        mobjLevelDone.SetActive(false);
        mobjConfirmBox.SetActive(false);
        mobjLoading.SetActive(false);
        mobjMsgBox.SetActive(false);
        mobjSettingsBox.SetActive(false);
        mobjControlSettings.SetActive(false);
        mobjUnlockCar.SetActive(false);
    }

    void HidePause()
    {
        // Undoes each pause effect: it shows mobile input, turns steering on, sets volume from the
        // sound preference and resumes time at 1. Several listeners call it around a scene load to
        // clear a leftover pause.
        mobjPauseMenu.SetActive(false);
        GUIActions.mobjActionsShowMobileIp();
        GUIActions.mobjSteeringToggleOn();
        if (DelegateContainer.getSoundStatus())
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
        Time.timeScale = 1;
    }

    void HideSettingsBox()
    {
        GUIActions.mobjActionsShowMobileIp();
        GUIActions.mobjSteeringToggleOn();
        // Raising mobjActionSettingHide is what makes HomeUi show its buttons again.
        GUIActions.mobjActionSettingHide();
        mobjSettingsBox.SetActive(false);
    }

    void HideControlBox()
    {
        mobjControlSettings.SetActive(false);
        GUIActions.mobjActionsShowMobileIp();
        GUIActions.mobjSteeringToggleOn();
    }

    void HideDownloadGame()
    {

    }

    void HideDie()
    {
        mobjDiedMenu.SetActive(false);
        GUIActions.mobjActionsShowMobileIp();
        GUIActions.mobjSteeringToggleOn();
        Time.timeScale = 1;
    }

    void ShowMobileIp()
    {
    }

    void HideMobileIp()
    {
    }

    void HideLevelDone()
    {
        mobjLevelDone.SetActive(false);
        GUIActions.mobjActionsShowMobileIp();
        GUIActions.mobjSteeringToggleOn();
        Time.timeScale = 1;
    }

    void HideMsgBox()
    {
        // Unlike the other hide methods, this does not turn steering back on.
        mobjMsgBox.SetActive(false);
        GUIActions.mobjActionsShowMobileIp();
    }

    void ShowMsgBox(string _strMsg)
    {
        mobjMsgBox.SetActive(true);
        // Writes into the first Text component found under the panel, so the message label must
        // come first among its child Text components.
        mobjMsgBox.transform.GetComponentInChildren<Text>().text = _strMsg;
    }

    void ShowSettingBox()
    {
        mobjSettingsBox.SetActive(true);
        // Mutes sound but leaves Time.timeScale running, unlike ShowControlBox.
        AudioListener.volume = 0;
    }

    void ShowControlBox()
    {
        mobjControlSettings.SetActive(true);
        GUIActions.mobjActionsHideMobileIp();
        GUIActions.mobjSteeringToggleOff();
        PauseGame();
    }

    void ShowUnlockCarMsg()
    {
        mobjUnlockCar.SetActive(true);
    }

    void HideUnlockCarMsg()
    {
        mobjUnlockCar.SetActive(false);
    }

    void ShowPrivacyPolicy()
    {
    }

    void HidePrivacyPolicy()
    {
    }

    void PauseGame()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }

    void OnDied()
    {
        mobjDiedMenu.SetActive(true);
        GUIActions.mobjSteeringToggleOff();
        ShowInterstitialAdvertisement();
    }

    void OnMissionDone()
    {
        mobjLevelDone.SetActive(true);
        GUIActions.mobjActionsHideMobileIp();
        GUIActions.mobjSteeringToggleOff();
        ShowInterstitialAdvertisement();
    }

    void OnPauseShow()
    {
        GUIActions.mobjActionsHideMobileIp();
        ShowInterstitialAdvertisement();
        // The pause menu opens only when the pause, level-done and died panels are all closed; if
        // any is open, the menu ends up closed. For example, pressing pause while paused resumes
        // play. PauseOrResumeGame then applies the state just set.
        mobjPauseMenu.SetActive(mobjPauseMenu.activeInHierarchy || mobjLevelDone.activeInHierarchy || mobjDiedMenu.activeInHierarchy ? false : true);
        PauseOrResumeGame();
    }

    void LoadingShow()
    {
        // Toggle: each call flips the panel, so a show here paired with LoadingHide later brings
        // it back to its earlier state.
        mobjLoading.SetActive(mobjLoading.activeInHierarchy ? false : true);
    }

    void LoadNextLevel()
    {

    }

    /// <summary>
    /// Also a toggle, not a plain hide. It sets volume to the sound preference.
    /// </summary>
    void LoadingHide()
    {
        AudioListener.volume = DelegateContainer.getSoundStatus() ? 1 : 0;
        mobjLoading.SetActive(mobjLoading.activeInHierarchy ? false : true);
        ShowInterstitialAdvertisement();
    }

    void OnConfirmShow()
    {
        // The Canvas on this object is enabled first, so the confirm box renders even if the
        // canvas had been disabled.
        gameObject.GetComponent<Canvas>().enabled = true;
        mobjConfirmBox.SetActive(true);
    }

    void BackBtnPressed()
    {
        // Build index 0 is skipped entirely. Otherwise, routing goes by scene name: Home asks to
        // exit, Level_ and LevelSelection go to CarSelection, CarSelection goes to Home, and any
        // other scene name does nothing.
        if (Application.loadedLevel > 0)
        {
            if (this.IsUiActive())
            {
                if (mobjPauseMenu.activeInHierarchy)
                {
                    HidePause();
                }
                if (mobjSettingsBox.activeInHierarchy)
                {
                    HideSettingsBox();
                }
                if (mobjControlSettings.activeInHierarchy)
                {
                    HideControlBox();
                }
            }
            else if (Application.loadedLevelName == "Home")
            {
                ShowExit();
            }
            else if (Application.loadedLevelName.Contains("Level_"))
            {
                this.LoadingShow();
                Application.LoadLevel("CarSelection");
            }
            else if (Application.loadedLevelName == "LevelSelection")
            {
                this.LoadingShow();
                Application.LoadLevel("CarSelection");
            }
            else if (Application.loadedLevelName == "CarSelection")
            {
                this.LoadingShow();
                Application.LoadLevel("Home");
            }
        }
    }

    void ShowExit()
    {
        this.OnConfirmShow();
        // Requests an interstitial ad with AdManager's exit tag while the confirm box shows.
        Advertisement.mActionShowInterAd(AdManager.onExitTag);
    }

    bool IsUiActive()
    {
        // True when any tracked panel is active; the loading panel is not counted.
        bool _bIsUiActive = false;

        if (mobjPauseMenu.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjDiedMenu.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjLevelDone.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjLevelDone.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjConfirmBox.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjSettingsBox.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjControlSettings.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjUnlockCar.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        if (mobjMsgBox.activeInHierarchy)
        {
            _bIsUiActive = true;
        }
        return _bIsUiActive;
    }

    void ShowInterstitialAdvertisement()
    {
    }

    void HideAllUi()
    {
        // Goes through the event rather than calling OnAllHide directly, so every subscriber to
        // mobjActionAllHide reacts, not only this panel set.
        GUIActions.mobjActionAllHide();
    }

    void OnDownloadGame()
    {
    }

    void OnPrivacyPolicy()
    {
        ShowPrivacyPolicy();
    }
}
