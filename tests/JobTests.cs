/*
 * Plays the game's scenes under xUnit as a player would, then checks the outcome through engine
 * and plug-in state, PlayerPrefs, the saved prefs file and console text. Every test begins with
 * Start: it deletes all prefs, restores time scale, volume and the Linux platform, redirects
 * Console to a fresh StringWriter and loads a scene. Input comes from Scene.Tap with an object
 * name, a message name and an optional argument, from Key, which runs one frame with a key down,
 * and from Scene.Wait. Printed counts text in the captured output, so every count covers only what
 * was printed since the last Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run as a player would, in the example's scene; what the game did is read from the
/// engine's and the plug-ins' stand-ins, their state or what they printed.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Replaced on each Start, so text from an earlier test never adds to a count.
    /// </summary>
    StringWriter output;

    /// <summary>
    /// A new install, the scene loaded and its first frame run.
    /// </summary>
    void Start(string scene)
    {
        // Scripts keep static state across tests, so every value a test may change is reset here
        // before the scene loads.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.platform = RuntimePlatform.LinuxPlayer;
        // The output is redirected before the scene starts, so what its first frame prints is
        // counted too; the launch analytics and sign-in checks depend on that.
        Console.SetOut(output = new StringWriter());
        Scene.Start(scene);
    }

    /// <summary>
    /// A panel counts as open when an object with that tag is found; panels are looked up by tag,
    /// not by name.
    /// </summary>
    static bool Open(string panel) => GameObject.FindGameObjectWithTag(panel) != null;

    /// <summary>
    /// A single press is one frame of Scene.FrameLength with the key down.
    /// </summary>
    static void Key(KeyCode key) => Engine.Frame(Scene.FrameLength, key);

    /// <summary>
    /// Regex.Escape makes the dots, slashes, quotes and brackets in the text match literally; the
    /// result is the number of non-overlapping matches.
    /// </summary>
    int Printed(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

    /// <summary>
    /// With sound on, resume brings the volume back to 1. With sound off it stays 0, so pausing
    /// mutes either way but resuming follows the saved sound setting.
    /// </summary>
    [Theory]
    [InlineData(true, 1f)]
    [InlineData(false, 0f)]
    public void PauseStopsTimeAndSoundAndResumeBringsThemBackAsTheSettingSays(bool soundOn, float resumedVolume)
    {
        Start("Level_1");
        DelegateContainer.setSoundStatus(soundOn);
        Scene.Tap("Canvas", "ListenerPauseBtn");
        Assert.True(Open("PauseMenu"));
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Scene.Tap("Canvas", "ListenerResumeBtn");
        Assert.False(Open("PauseMenu"));
        Assert.Equal((1f, resumedVolume), (Time.timeScale, AudioListener.volume));
    }

    [Fact]
    public void BackKeyInALevelClosesAnOpenPanelFirstThenPausesAndSaves()
    {
        Start("Level_1");
        // The file is deleted after Start, so if it exists at the end, the pause raised by the
        // back key saved it.
        File.Delete("PlayerPrefs.txt");
        Scene.Tap("Canvas", "ListenerSettingsBtn");
        GUIActions.mobjActionsUnlockCarMsg();
        // With Settings and the unlock message both open, the first Escape closes them without
        // pausing; only the second, with nothing open, pauses.
        Key(KeyCode.Escape);
        Assert.False(Open("Settings") || Open("UnlockMsg"));
        Assert.False(Open("PauseMenu"));
        Key(KeyCode.Escape);
        Assert.True(Open("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(File.Exists("PlayerPrefs.txt"));
    }

    [Theory]
    [InlineData("LevelSelection", "CarSelection")]
    [InlineData("CarSelection", "Home")]
    [InlineData("Splash", "Splash")]
    public void BackKeyGoesBackAScene(string scene, string previous)
    {
        Start(scene);
        Key(KeyCode.Escape);
        // The level name is read after a further frame. Splash maps to itself, so the back key
        // there must leave the scene unchanged.
        Engine.Frame(Scene.FrameLength);
        Assert.Equal(previous, Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyOnHomeAsksToQuitWithTheExitAd()
    {
        Start("Home");
        // The exit ad is expected exactly once when Escape is pressed eleven simulated seconds
        // into Home.
        Scene.Wait(11);
        Key(KeyCode.Escape);
        Assert.True(Open("Confirm"));
        Assert.Equal(1, Printed("Chartboost: interstitial shown (onExit)"));
    }

    [Fact]
    public void QuitBoxNoClosesItAndYesSavesAndQuitsSendingPlayTime()
    {
        Start("Home");
        // Cleared here because a previous test may have left it set.
        Engine.quit = false;
        File.Delete("PlayerPrefs.txt");
        Key(KeyCode.Escape);
        Scene.Tap("Canvas", "ListenerNoBtn");
        Assert.False(Open("Confirm"));
        Assert.False(Engine.quit);
        Key(KeyCode.Escape);
        Scene.Tap("Canvas", "ListenerYesBtn");
        Assert.True(Engine.quit);
        Assert.True(File.Exists("PlayerPrefs.txt"));
        // Play time is sent as a one-minute bucket of whole minutes. For example, 130 seconds
        // gives 2 and the text 2-3 Min.
        int minutes = (int)Time.realtimeSinceStartup / 60;
        Assert.Equal(1, Printed(" / Time / " + minutes + "-" + (minutes + 1) + " Min"));
        // On a fresh install, because Start deleted all prefs, the last unlocked level is expected
        // to be sent as 0.
        Assert.Equal(1, Printed("/ Last Unlocked Level / 0"));
    }

    [Fact]
    public void NextLevelLogsTheCompletedLevelThenLoadsTheNext()
    {
        Start("Level_3");
        Scene.Tap("Canvas", "ListenerNextLevelBtn");
        // The completion log names the level being left, 3, not the one loaded next.
        Assert.Equal(1, Printed("04_Egmnt_3 / Level Completed / Next-True"));
        Assert.Equal("Level_4", Application.loadedLevelName);
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuFromPauseLogsItLeft()
    {
        Start("Level_2");
        GameObject bus = GameObject.Find("Bus");
        Scene.Tap("Canvas", "ListenerPauseBtn");
        Scene.Tap("Canvas", "ListenerRestartBtn");
        Assert.Equal("Level_2", Application.loadedLevelName);
        // A different Bus object shows that the level was loaded again rather than reset in place.
        Assert.NotSame(bus, GameObject.Find("Bus"));
        Assert.False(Open("PauseMenu"));
        // A restart from the pause menu must also undo the time stop that the pause caused.
        Assert.Equal(1f, Time.timeScale);
        Scene.Tap("Canvas", "ListenerPauseBtn");
        Scene.Tap("Canvas", "ListenerMainMenuBtn");
        // The level-left log carries the 0-1 minute bucket, since the test runs for less than a
        // minute.
        Assert.Equal(1, Printed("04_Egmnt_2 / Level Left / 0-1 Min"));
        Assert.Equal("Home", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Died", "ListenerRestartDieBtn", "Level Failed / Replay-True", "Level_2")]
    [InlineData("Died", "ListenerMainMenuDieBtn", "Level Failed / Replay-False", "Home")]
    [InlineData("LevelDone", "ListenerRestartLevelDoneBtn", "Level Completed / Next-False", "Level_2")]
    [InlineData("LevelDone", "ListenerMainMenuLevelDoneBtn", "Level Completed / Next-False", "Home")]
    public void DiedAndLevelDonePanelsShowOnTheirEventsAndTheirButtonsLogAndLoad(string panel, string button, string log, string scene)
    {
        Start("Level_2");
        (panel == "Died" ? ActionContainer.mobjActionObstacleHit : ActionContainer.mobjMissionDone)();
        // The event was raised just before, through the delegate picked by panel: an obstacle hit
        // for Died, mission done for LevelDone. Restart after dying logs Replay-True and main menu
        // logs Replay-False. Both LevelDone buttons log Next-False.
        Assert.True(Open(panel));
        Scene.Tap("Canvas", button);
        Assert.Equal(1, Printed("04_Egmnt_2 / " + log));
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.False(Open(panel));
    }

    [Fact]
    public void SoundButtonFlipsTheSavedSettingMenuAudioAndVolume()
    {
        Start("Level_1");
        int played = 0, stopped = 0;
        // The events are static and outlive this test, so the counters are unhooked before the
        // last asserts.
        System.Action play = () => played++, stop = () => stopped++;
        GUIActions.mobjPlayMenuAudio += play;
        GUIActions.mobjStopMenuAudio += stop;
        Scene.Tap("Canvas", "ListenerPauseBtn");
        Scene.Tap("Canvas", "ListenerSoundBtn");
        Assert.False(DelegateContainer.getSoundStatus());
        // Turning sound off while paused stops the menu audio once, plays none and leaves the
        // volume at 0.
        Assert.Equal((0, 1, 0f), (played, stopped, AudioListener.volume));
        Scene.Tap("Canvas", "ListenerResumeBtn");
        // Resume leaves the volume at 0 while sound is off; turning sound back on plays the menu
        // audio once and restores volume 1.
        Assert.Equal(0f, AudioListener.volume);
        Scene.Tap("Canvas", "ListenerSoundBtn");
        GUIActions.mobjPlayMenuAudio -= play;
        GUIActions.mobjStopMenuAudio -= stop;
        Assert.True(DelegateContainer.getSoundStatus());
        Assert.Equal((1, 1, 1f), (played, stopped, AudioListener.volume));
    }

    [Theory]
    [InlineData(0, "Arrow", false, false)]
    [InlineData(1, "Gyro", true, false)]
    [InlineData(2, "Steering Wheel", false, true)]
    public void ControlChoiceIsSavedLoggedSetOnTheCarAndClosesThePanels(int code, string label, bool accelerometer, bool steeringWheel)
    {
        Start("Level_1");
        Scene.Tap("Canvas", "ListenerPauseBtn");
        Scene.Tap("Canvas", "ListenerSettingsBtn");
        // The control panel is opened through its action before the choice is sent.
        GUIActions.mobjActionsControlShow();
        // The choice code is the message argument. By the data rows, 0 is arrows, 1 is gyro
        // steering by accelerometer and 2 is the steering wheel. The test expects all three panels
        // closed and time running again afterwards.
        Scene.Tap("Canvas", "ListenerControlChange", code);
        RCCCarControllerV2 car = GameObject.Find("Bus").GetComponent<RCCCarControllerV2>();
        Assert.Equal((accelerometer, steeringWheel), (car.useAccelerometerForSteer, car.steeringWheelControl));
        Assert.Equal(1, Printed("02_GamePlay / Control / " + label + " / 1"));
        Assert.Equal(code, PlayerPrefs.GetInt("SteerControl", -1));
        Assert.False(Open("ControlSettings") || Open("Settings") || Open("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        // An argument of false picks the right-hand side, which is saved as 0 under
        // SteerSideIsLhs.
        Scene.Tap("Canvas", "ListenerSteerSideChange", false);
        Assert.Equal(1, Printed("02_GamePlay / ControlSide / RightHand / 1"));
        Assert.Equal(0, PlayerPrefs.GetInt("SteerSideIsLhs", -1));
    }

    [Fact]
    public void PanelsOpenOnTheirActionsAndOkClosesTheMessages()
    {
        Start("Home");
        Scene.Tap("Canvas", "ListenerSettingsBtn");
        Assert.True(Open("Settings"));
        // Opening Settings from Home is expected to leave the volume at 0.
        Assert.Equal(0f, AudioListener.volume);
        GUIActions.mobjActionsControlShow();
        Assert.True(Open("ControlSettings"));
        // Showing the control panel stops time.
        Assert.Equal(0f, Time.timeScale);
        // The text is set first, then shown in the MsgBox child Text when the unlock message
        // opens.
        GUIActions.mMsgShow("Car unlocked");
        GUIActions.mobjActionsUnlockCarMsg();
        Assert.Equal("Car unlocked", GameObject.Find("MsgBox").transform.GetComponentInChildren<Text>().text);
        Assert.True(Open("UnlockMsg"));
        Scene.Tap("Canvas", "ListenerMsgOkBtn");
        Assert.False(Open("MsgBox") || Open("UnlockMsg"));
        // With sound off, hiding the loading panel must not bring the volume back.
        DelegateContainer.setSoundStatus(false);
        GUIActions.mobjActionLoadingShow();
        GUIActions.mobjActionLoadingHide();
        Assert.False(Open("Loading"));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Theory]
    [InlineData("", "SchoolBus")]
    [InlineData("01", "CityBus")]
    [InlineData("00", "")]
    public void SelectTakesTheLatestUnlockedCar(string unlocked, string car)
    {
        Start("CarSelection");
        // The string is set after the scene starts, so only the select button reads it. By the
        // rows, empty gives SchoolBus, 01 gives CityBus and 00 gives no car.
        PlayerPrefs.SetString("CarUnlockStatus", unlocked);
        Scene.Tap("Canvas", "ListenerUnlockSelectCarBtn");
        Assert.Equal(car, GameValues.mstrCarSelected);
    }

    [Fact]
    public void HomeScreenButtonsAndLinks()
    {
        Start("Home");
        // No panel tag may be open on a fresh Home.
        Assert.DoesNotContain(Scene.Panels, Open);
        foreach (string button in new[] { "ListenerMoreGamesBtn", "ListenerRateUsBtn", "ListenerShowAchievemets", "ListenerShowMoreGames", "ListenerSharetn", "ListenerShareGPlusBtn" })
            Scene.Tap("HomeUi", button);
        // Two of the six taps are expected to open the same developer page, hence the count of
        // two.
        Assert.Equal(2, Printed("OpenURL https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID"));
        Assert.Equal(1, Printed("OpenURL https://play.google.com/store/apps/details?id=YOUR_APP_ID"));
        Assert.Equal(1, Printed("Play Games: achievements unlocked"));
        Assert.Equal(1, Printed("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=YOUR_APP_ID"));
        Assert.Equal(1, Printed("Play Games: share dialog"));
        Scene.Tap("HomeUi", "ListenerPlayBtn");
        Assert.Equal("CarSelection", Application.loadedLevelName);
    }

    [Fact]
    public void HomeSettingsHideTheButtonsUntilTheyClose()
    {
        Start("Home");
        Scene.Tap("HomeUi", "ListenerSettingsBtn");
        Assert.True(Open("Settings"));
        // PlayBtn must not be found while Settings is open, and must be found again once Escape
        // closes Settings.
        Assert.Null(GameObject.Find("PlayBtn"));
        Key(KeyCode.Escape);
        Assert.False(Open("Settings"));
        Assert.NotNull(GameObject.Find("PlayBtn"));
    }

    [Fact]
    public void ShareOnAndroidSendsAnIntent()
    {
        Start("Home");
        // The platform is switched after Start, so only the share tap takes the Android path. The
        // stub prints each Java call, and the counts read those prints.
        Application.platform = RuntimePlatform.Android;
        Scene.Tap("HomeUi", "ListenerSharetn");
        Assert.Equal(1, Printed("Android: android.content.Intent.putExtra(EXTRA_TEXT, "));
        Assert.Equal(1, Printed("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)"));
    }

    [Fact]
    public void LaunchAdShowsSoonAndGameplayAdsKeepTheCooldown()
    {
        Start("Home");
        // The launch ad is due within five seconds of Home.
        Scene.Wait(5);
        Assert.Equal(1, Printed("interstitial shown (onLaunch)"));
        // A gameplay ad right after the launch ad is withheld. After ten more seconds one plays,
        // and a pause ad straight after it is withheld, so a cooldown separates these ads.
        Scene.Tap("AdManager", "OnPlayInterstitial");
        Assert.Equal(0, Printed("(onPlay)"));
        Scene.Wait(10);
        Scene.Tap("AdManager", "OnPlayInterstitial");
        Scene.Tap("AdManager", "OnPauseInterstitial");
        Assert.Equal(1, Printed("interstitial shown (onPlay)"));
        Assert.Equal(0, Printed("(onPause)"));
    }

    [Fact]
    public void AdMobIsRequestedAtStartAndAfterAnAdCloses()
    {
        Start("Home");
        Assert.True(AdMob.isInterstitalReady());
        AdMob.displayInterstital();
        Assert.False(AdMob.isInterstitalReady());
        // After the shown ad is taken, a new one must be ready again within 2.1 simulated seconds.
        Scene.Wait(2.1f);
        Assert.True(AdMob.isInterstitalReady());
    }

    [Fact]
    public void BannerAndMoreApps()
    {
        Start("Home");
        Scene.Tap("AdManager", "ShowBanner");
        Scene.Tap("AdManager", "HideBanner");
        // Three taps give two shows, as the count below expects.
        foreach (int i in Enumerable.Range(0, 3))
            Scene.Tap("AdManager", "ShowMoreApps");
        Assert.Equal(1, Printed("AdMob: banner shown"));
        Assert.Equal(1, Printed("AdMob: banner hidden"));
        Assert.Equal(2, Printed("Chartboost: more apps shown"));
    }

    [Fact]
    public void AnalyticsSendsDeviceDetailsOnceThenAgeAndEachMilestoneOnce()
    {
        Start("Home");
        // Device details are sent on the first load only; the two later loads of Home add none.
        Assert.Equal(1, Printed("/ Game Version / 1.0.4"));
        Assert.Equal(1, Printed("/ deviceName / " + Environment.MachineName));
        // A fresh install sends no lifetime milestone.
        Assert.Equal(0, Printed("LTV / D"));
        // The install date is set eight days back, in DateTime.ToBinary text. Both later loads
        // send age 8, but the D1 and D7 milestones go once each, and D30 not at all since 8 < 30.
        PlayerPrefs.SetString("installDate", DateTime.Now.AddDays(-8).ToBinary().ToString());
        Scene.Start("Home");
        Scene.Start("Home");
        Assert.Equal(1, Printed("/ Game Version /"));
        Assert.Equal(2, Printed("/ User Age / 8"));
        Assert.Equal((1, 1, 0), (Printed("LTV / D1"), Printed("LTV / D7"), Printed("LTV / D30")));
    }

    [Fact]
    public void PlayGamesSignsInSilentlyAndShowsUnlockedAchievements()
    {
        int signedIn = 0;
        System.Action<string> count = player => signedIn++;
        // The handler is attached before Start because sign-in is expected while the scene loads,
        // exactly once.
        GPGManager.authenticationSucceededEvent += count;
        Start("Home");
        GPGManager.authenticationSucceededEvent -= count;
        Assert.Equal(1, signedIn);
        // After eight unlocks, showing achievements is expected to print all eight ids in order,
        // joined by a comma and a space.
        foreach (int i in Enumerable.Range(1, 8))
            Scene.Tap("GameServices", "UnlockAchievement" + i);
        Scene.Tap("HomeUi", "ListenerShowAchievemets");
        Assert.Equal(1, Printed(string.Join(", ", Enumerable.Range(1, 8).Select(i => "YOUR_ACHIEVEMENT_" + i + "_ID"))));
    }

    [Fact]
    public void GUIActionsCanBeRaisedWithNoListener()
    {
        Start("Home");
        // The listening UI is destroyed and the GUIActions object is disabled and enabled again.
        // Then every static non-public field of GUIActions is invoked, and the test passes if no
        // call throws.
        UnityEngine.Object.Destroy(GameObject.Find("Canvas"));
        UnityEngine.Object.Destroy(GameObject.Find("HomeUi"));
        GameObject actions = GameObject.Find("GUIActions");
        actions.SetActive(false);
        actions.SetActive(true);
        // Only fields of type mDelMsg take an argument, the message text; the others are invoked
        // with none.
        foreach (var field in typeof(GUIActions).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            ((Delegate)field.GetValue(null)).DynamicInvoke(field.FieldType == typeof(GUIActions.mDelMsg) ? new object[] { "text" } : null);
    }

    [Fact]
    public void MissionRestartPutsPoseTorqueAndDampingBack()
    {
        Start("Level_1");
        GameObject wheel = GameObject.Find("Wheel");
        WheelCollider collider = wheel.GetComponent<WheelCollider>();
        // The wheel is moved, turned and given torque and damping. Mission restart must then bring
        // back (1, -1, 3), the identity rotation, zero torque and damping 0.25.
        wheel.transform.position = new Vector3(5, 0, 30);
        wheel.transform.rotation = Quaternion.Euler(0, 90, 0);
        collider.motorTorque = 400;
        collider.wheelDampingRate = 3;
        ActionContainer.mobjMissionRestart();
        Assert.Equal(new Vector3(1, -1, 3), wheel.transform.position);
        Assert.Equal(Quaternion.identity, wheel.transform.rotation);
        Assert.Equal((0f, 0.25f), (collider.motorTorque, collider.wheelDampingRate));
    }

    /// <summary>
    /// Records the argument of an Act message, so the test can see whether it arrived and from
    /// whom.
    /// </summary>
    class ActReceiver : MonoBehaviour
    {
        internal GameObject player;

        void Act(GameObject player) => this.player = player;
    }

    [Fact]
    public void EnterPromptShowsForAColliderWithinReachAndESendsAct()
    {
        Start("Level_1");
        ActReceiver bus = GameObject.Find("Bus").AddComponent<ActReceiver>();
        GameObject player = GameObject.Find("Player");
        // The prompt prints on the first frame, with the player in its starting place.
        Assert.Equal(1, Printed("GUI: label \"Press ''E'' key to Get In\""));
        // At z -8, E sends no Act. Turned 180 degrees about y and placed at z 6, E reaches the
        // bus.
        player.transform.position = new Vector3(0, 0, -8);
        Key(KeyCode.E);
        Assert.Null(bus.player);
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        player.transform.position = new Vector3(0, 0, 6);
        Key(KeyCode.E);
        Assert.Same(player, bus.player);
        // The GUI stub prints a label only when it shows again after a frame without it, so two
        // prints mean the prompt went away and came back.
        Assert.Equal(2, Printed("GUI: label \"Press ''E'' key to Get In\""));
    }

    [Fact]
    public void NGUIButtonInputRampsUpWhilePressedAndDownAfter()
    {
        Start("Level_1");
        RCCNGUIController button = GameObject.Find("GasPedal").GetComponent<RCCNGUIController>();
        Scene.Tap("GasPedal", "OnPress", true);
        // Input between 0.55 and 0.65 after 0.15 s is a rise of about four per second (0.6 /
        // 0.15). A further second caps it at 1, and a second after release brings it back to 0.
        Scene.Wait(0.15f);
        Assert.InRange(button.input, 0.55f, 0.65f);
        Scene.Wait(1);
        Assert.Equal(1f, button.input);
        Scene.Tap("GasPedal", "OnPress", false);
        Scene.Wait(1);
        Assert.Equal(0f, button.input);
    }

    [Fact]
    public void BrakeZonesAreDrawnAsTranslucentRedCubesOfTheirSize()
    {
        Start("Level_1");
        Scene.Tap("BrakeZones", "OnDrawGizmos");
        // Each zone is printed as a cube through Gizmos, with the stub applying the matrix to the
        // centre: centres at z 40 and 80, size 8 by 2 by 4, red at alpha 0.25.
        Assert.Equal(1, Printed("Gizmos: cube at (0.0, 0.0, 40.0) size (8.0, 2.0, 4.0) RGBA(1.000, 0.000, 0.000, 0.250)"));
        Assert.Equal(1, Printed("Gizmos: cube at (0.0, 0.0, 80.0) size (8.0, 2.0, 4.0) RGBA(1.000, 0.000, 0.000, 0.250)"));
    }

    /// <summary>
    /// Its instance is added to an object by the test, so Instance must find that one.
    /// </summary>
    class Found : SA_Singleton<Found> { }

    /// <summary>
    /// No object holds it, so Instance must create one, named after the type.
    /// </summary>
    class Made : SA_Singleton<Made> { }

    [Fact]
    public void SingletonFindsOrMakesTheOneInstanceAndNoneAfterItIsDestroyed()
    {
        Start("Home");
        Found found = new GameObject("Found").AddComponent<Found>();
        Assert.Same(found, Found.Instance);
        Made made = Made.Instance;
        Assert.Equal("Made", made.gameObject.name);
        Assert.Same(made, Made.Instance);
        UnityEngine.Object.Destroy(made.gameObject);
        // Once the object is destroyed, Instance gives null instead of making a new one, and
        // IsDestroyed is set.
        Assert.Null(Made.Instance);
        Assert.True(Made.IsDestroyed);
    }

    [Fact]
    public void TextureLoaderGivesTheTextureOrNullWhenTheDownloadFails()
    {
        Start("Home");
        string path = Path.GetTempFileName();
        // Three bytes are loaded through a file: URI; then the file is deleted and loaded again.
        // The second load fails and must hand null to OnLoad.
        File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
        Texture2D[] loaded = new Texture2D[2];
        WWWTextureLoader loader = GameObject.Find("WWWTextureLoader").GetComponent<WWWTextureLoader>();
        // The first result fills slot 0 and the next fills slot 1, which keeps the success and the
        // failure apart.
        loader.OnLoad += texture => loaded[loaded[0] == null ? 0 : 1] = texture;
        Scene.Tap("WWWTextureLoader", "LoadTexture", new Uri(path).AbsoluteUri);
        File.Delete(path);
        Scene.Tap("WWWTextureLoader", "LoadTexture", new Uri(path).AbsoluteUri);
        Assert.Equal(new byte[] { 1, 2, 3 }, loaded[0].GetRawTextureData());
        Assert.Null(loaded[1]);
    }
}
