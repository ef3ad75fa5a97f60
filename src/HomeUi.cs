/*
 * Runs the home menu. On Awake it raises mobjActionAllHide so the panels start hidden, and on
 * Start it starts sound through ActionContainer. Its public Listener methods load CarSelection,
 * open the inspector-set links, show achievements or share the game. While the settings or control
 * panel is shown it hides its own buttons, and it restores them only when mobjActionSettingHide
 * fires.
 */
using UnityEngine;
using System;

public class HomeUi : MonoBehaviour
{
    /// <summary>
    /// Static, so the download-game prompt in ShowDownloadGame fires at most once per app run, even
    /// across scene reloads.
    /// </summary>
    static bool mbIsFirstTime = true;

    void OnEnable()
    {
        GUIActions.mobjActionsControlShow += HideUI;
        GUIActions.mobjActionSettingShow += HideUI;
        GUIActions.mobjActionSettingHide += ShowUI;
    }

    void OnDisable()
    {
        GUIActions.mobjActionsControlShow -= HideUI;
        GUIActions.mobjActionSettingShow -= HideUI;
        GUIActions.mobjActionSettingHide -= ShowUI;
    }

    void ShowDownloadGame()
    {
        if (mbIsFirstTime)
        {
            GUIActions.mobjActionShowDownloadGame();
            mbIsFirstTime = false;
        }
    }

    void HideUI()
    {
        // mobjBtns is filled in the inspector; a null entry would throw here and stop the
        // remaining buttons from changing.
        foreach (GameObject _objGo in mobjBtns)
        {
            _objGo.gameObject.SetActive(false);
        }
    }

    void ShowUI()
    {
        foreach (GameObject _objGo in mobjBtns)
        {
            _objGo.gameObject.SetActive(true);
        }
    }

    [SerializeField]
    string mstrRateUsLink;
    [SerializeField]
    string mstrMoreGamesLink;
    [SerializeField]
    GameObject[] mobjBtns;

    void Awake()
    {
        // Raised from Awake, so the home scene opens with all panels closed before any button can
        // be pressed.
        GUIActions.mobjActionAllHide();
    }

    void Start()
    {
        ActionContainer.mStartSound();
    }

    public void ListenerPlayBtn()
    {
        GUIActions.mobjActionLoadingShow();
        Application.LoadLevel("CarSelection");
    }

    public void ListenerMoreGamesBtn()
    {
        Application.OpenURL(mstrMoreGamesLink);
    }

    public void ListenerRateUsBtn()
    {
        Application.OpenURL(mstrRateUsLink);
    }

    public void ListenerSettingsBtn()
    {
        GUIActions.mobjActionSettingShow();
    }

    public void ListenerShowAchievemets()
    {
        Achievements.ShowAchievements();
    }

    public void ListenerShowMoreGames()
    {
        Achievements.ShowMoreGames(this.mstrMoreGamesLink);
    }

    public void ListenerSharetn()
    {
        string _strSubject = "Bus Driver";
        string _strText = "The best Bus Simulator " + mstrRateUsLink;
        // On Android, an ACTION_SEND intent with a plain-text subject and body is started from
        // Unity's current activity. Other platforms open a web share page for the rate-us link
        // instead.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass _objAJCIntent = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject _objAJOIntent = new AndroidJavaObject("android.content.Intent");
            _objAJOIntent.Call<AndroidJavaObject>("setAction", _objAJCIntent.GetStatic<string>("ACTION_SEND"));
            _objAJOIntent.Call<AndroidJavaObject>("setType", "text/plain");
            _objAJOIntent.Call<AndroidJavaObject>("putExtra", _objAJCIntent.GetStatic<string>("EXTRA_SUBJECT"), _strSubject);
            _objAJOIntent.Call<AndroidJavaObject>("putExtra", _objAJCIntent.GetStatic<string>("EXTRA_TEXT"), _strText);
            AndroidJavaClass _objAJCUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject _objAJOCurrentActivity = _objAJCUnity.GetStatic<AndroidJavaObject>("currentActivity");

            _objAJOCurrentActivity.Call("startActivity", _objAJOIntent);
        }
        else
        {
            // EscapeUriString escapes the link before it is appended as the u query parameter.
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeUriString(mstrRateUsLink));
        }
    }

    public void ListenerShareGPlusBtn()
    {
        Prime31.PlayGameServices.showShareDialog("I am playing Bus Driver 2016 !", "https://play.google.com/store/apps/details?id=com.welvedor.bussimulator&hl=en");
    }
}
