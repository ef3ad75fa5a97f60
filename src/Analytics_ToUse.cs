/*
 * Sends Google Analytics events about the device, player retention and level results. Start begins
 * tracking and reads the client id used to build the retention category. It then sends either a
 * one-time device profile or the player's age in days, and fires the day-1, day-7 and day-30
 * milestones once each. PlayerPrefs keys keep the install date and record which one-time events
 * were already sent, so this survives restarts. Level results arrive through the LogDelegates
 * events hooked in OnEnable, and session length and lastLevelUnlocked are sent on quit.
 */
using UnityEngine;

public class Analytics_ToUse : MonoBehaviour {
    string userID;
    /// <summary>
    /// Sent only once, as part of the device profile.
    /// </summary>
    string GameVersion = "1.0.4";

    /// <summary>
    /// Within this class it is read only in OnApplicationQuit, so whatever value it holds at quit
    /// is what gets reported.
    /// </summary>
    public int lastLevelUnlocked;

	// Use this for initialization
	void Start () {
   GoogleAnalytics.StartTracking();
    // userID must be set before SystemInformation and OnApplicationQuit run, since every retention
    // event category is built from it.
    userID = GoogleAnalytics.ClientId;

        SystemInformation();
        MiscellaneousInfo();
	}

    void OnEnable() {
        // Subscribed here and removed in OnDisable, so the static events stop calling this
        // component once it is disabled or destroyed.
        LogDelegates.mdelLevelCompletedLog += LevelCompleted;
        LogDelegates.mdelLevelFailedLog += LevelFailed;
        LogDelegates.mdelLevelLeftLog += LevelLeft;
    }

    void OnDisable() {
        LogDelegates.mdelLevelCompletedLog -= LevelCompleted;
        LogDelegates.mdelLevelFailedLog -= LevelFailed;
        LogDelegates.mdelLevelLeftLog -= LevelLeft;
    }

    void SystemInformation() {
        string hit = "05_Rtn_" + userID;
        // Called before the profile check: on the first run this stores installDate, so the
        // Install Date event below sends a stored value rather than an empty string.
        int dayNum = UserDaysInGame();
        // An empty SystemInfo key means the profile was never sent. The key is marked first, then
        // each device property goes out as its own event, with numeric and boolean ones also
        // passing a number as an extra argument.
        if (PlayerPrefs.GetString("SystemInfo") == string.Empty)
        {
            PlayerPrefs.SetString("SystemInfo", "Collected");
            GoogleAnalytics.Client.SendEventHit(hit, "Game Version", GameVersion);
            GoogleAnalytics.Client.SendEventHit(hit, "Install Date", PlayerPrefs.GetString("installDate"));
            GoogleAnalytics.Client.SendEventHit(hit, "deviceModel", SystemInfo.deviceModel);
            GoogleAnalytics.Client.SendEventHit(hit, "deviceName", SystemInfo.deviceName);
            GoogleAnalytics.Client.SendEventHit(hit, "deviceType", SystemInfo.deviceType.ToString());
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsDeviceID", SystemInfo.graphicsDeviceID.ToString(), SystemInfo.graphicsDeviceID);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID.ToString(), SystemInfo.graphicsDeviceVendorID);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsDeviceName", SystemInfo.graphicsDeviceName);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsShaderLevel", SystemInfo.graphicsShaderLevel.ToString(), SystemInfo.graphicsShaderLevel);
            GoogleAnalytics.Client.SendEventHit(hit, "graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString() + "MB", SystemInfo.graphicsMemorySize);
            GoogleAnalytics.Client.SendEventHit(hit, "systemMemorySize", SystemInfo.systemMemorySize.ToString() + "MB", SystemInfo.systemMemorySize);
            GoogleAnalytics.Client.SendEventHit(hit, "systemLanguage", Application.systemLanguage.ToString());
            GoogleAnalytics.Client.SendEventHit(hit, "operatingSystem", SystemInfo.operatingSystem);
            GoogleAnalytics.Client.SendEventHit(hit, "processorType", SystemInfo.processorType);
            GoogleAnalytics.Client.SendEventHit(hit, "processorCount", SystemInfo.processorCount.ToString(), SystemInfo.processorCount);
            GoogleAnalytics.Client.SendEventHit(hit, "supportsAccelerometer", (SystemInfo.supportsAccelerometer ? "true" : "false"), (SystemInfo.supportsAccelerometer ? 1 : 0));
            GoogleAnalytics.Client.SendEventHit(hit, "supportsLocationService", (SystemInfo.supportsLocationService ? "true" : "false"), (SystemInfo.supportsLocationService ? 1 : 0));
            GoogleAnalytics.Client.SendEventHit(hit, "supportsVibration", (SystemInfo.supportsVibration ? "true" : "false"), (SystemInfo.supportsVibration ? 1 : 0));
            GoogleAnalytics.Client.SendEventHit(hit, "supportsRenderTextures", (SystemInfo.supportsRenderTextures ? "true" : "false"), (SystemInfo.supportsRenderTextures ? 1 : 0));
            GoogleAnalytics.Client.SendEventHit(hit, "supportsImageEffects", (SystemInfo.supportsImageEffects ? "true" : "false"), (SystemInfo.supportsImageEffects ? 1 : 0));
            GoogleAnalytics.Client.SendEventHit(hit, "supportsShadows", (SystemInfo.supportsShadows ? "true" : "false"), (SystemInfo.supportsShadows ? 1 : 0));
        }
        else
        {
            // On later runs only the number of whole days since install is sent.
            GoogleAnalytics.Client.SendEventHit(hit, "User Age", dayNum.ToString());
        }
    }

    void OnApplicationQuit()
    {
        string mins;
        string hit = "05_Rtn_" + userID;
        // The cast applies to realtimeSinceStartup, then integer division gives whole minutes, so
        // 150 seconds gives 2 and the label 2-3 Min.
        int min = (int)Time.realtimeSinceStartup / 60;

        mins = min + "-" + (min + 1) + " Min";
        GoogleAnalytics.Client.SendEventHit(hit, "Time", mins);
        // The same minute bucket is also sent under the shared miscellaneous category.
        GoogleAnalytics.Client.SendEventHit("01_Miscellaneous", "LTV", mins);

        GoogleAnalytics.Client.SendEventHit(hit, "Last Unlocked Level", lastLevelUnlocked.ToString());

    }


    int UserDaysInGame()
    {
        System.DateTime today = System.DateTime.Now;
        // On the first call the current time is stored as DateTime.ToBinary text and 0 is
        // returned. Later calls parse that text back and return whole elapsed days, truncated, so
        // 36 hours after install gives 1.
        if (PlayerPrefs.GetString("installDate") == string.Empty)
        {
            PlayerPrefs.SetString("installDate", System.DateTime.Now.ToBinary().ToString());
        }
        else {
            long dateDif = System.Convert.ToInt64(PlayerPrefs.GetString("installDate"));
            System.DateTime installDate = System.DateTime.FromBinary(dateDif);
            System.TimeSpan diff = today.Subtract(installDate);
            return diff.Days;
        }
        return 0;
    }

    void MiscellaneousInfo() {
        // Each milestone is sent at most once, because its PlayerPrefs flag is set before the
        // event. A player who first returns on day 8 gets D1 and D7 in the same run.
        if (UserDaysInGame() >= 1 && PlayerPrefs.GetString("D1") == string.Empty) {
            PlayerPrefs.SetString("D1", "1");
            GoogleAnalytics.Client.SendEventHit("01_Miscellaneous", "LTV", "D1");
        }
        if (UserDaysInGame() >= 7 && PlayerPrefs.GetString("D7") == string.Empty)
        {
            PlayerPrefs.SetString("D7", "1");
            GoogleAnalytics.Client.SendEventHit("01_Miscellaneous", "LTV", "D7");
        }
        if (UserDaysInGame() >= 30 && PlayerPrefs.GetString("D30") == string.Empty)
        {
            PlayerPrefs.SetString("D30", "1");
            GoogleAnalytics.Client.SendEventHit("01_Miscellaneous", "LTV", "D30");
        }
    }

    /// <summary>
    /// time is bucketed like session length, so 3 gives 3-4 Min. The category is built per level,
    /// such as 04_Egmnt_5 for level 5.
    /// </summary>
    public void LevelFailed(int Level, int time, bool replay) {
        string hit = "04_Egmnt_" + Level;
        string mins;
        mins = time + "-" + (time + 1) + " Min";
        GoogleAnalytics.Client.SendEventHit(hit, "Level Failed", mins);
        // The flag is sent as Replay-True or Replay-False, with the capitalisation coming from
        // bool.ToString.
        GoogleAnalytics.Client.SendEventHit(hit, "Level Failed", "Replay-" + replay.ToString());
    }
    public void LevelCompleted(int Level, int time, bool next)
    {
        string hit = "04_Egmnt_" + Level;
        string mins;
        mins = time + "-" + (time + 1) + " Min";
        GoogleAnalytics.Client.SendEventHit(hit, "Level Completed", mins);
        // next becomes Next-True or Next-False in the same way.
        GoogleAnalytics.Client.SendEventHit(hit, "Level Completed", "Next-" + next.ToString());
    }

    public void LevelLeft(int Level, int time)
    {
        string hit = "04_Egmnt_" + Level;
        string mins;
        mins = time + "-" + (time + 1) + " Min";
        // Uses the same minute bucket as the other level events, but sends no second event.
        GoogleAnalytics.Client.SendEventHit(hit, "Level Left", mins);
    }
}
