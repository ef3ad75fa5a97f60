/*
 * Serves as a shared event hub: each static delegate below is a named UI event. Any script raises
 * it with a direct call, and components such as GUIListener and HomeUi join it in OnEnable and
 * leave it in OnDisable. While this component is enabled, each delegate also carries a no-op
 * handler, so raising an event with no other listener does not hit a null delegate. Because the
 * fields are static, their handler lists persist across scene loads.
 */
using UnityEngine;

public class GUIActions : MonoBehaviour
{
    void OnEnable()
    {
        // The no-op is added so a raise from any script finds a non-null delegate even before, or
        // after, the real listeners join.
        mobjActionPauseShow += DummyMethod;
        mobjActionAllHide += DummyMethod;
        mobjActionConfirmShow += DummyMethod;
        mobjActionLoadingShow += DummyMethod;
        mobjActionLoadingHide += DummyMethod;
        mobjMsgBoxHide += DummyMethod;
        mobjActionsControlShow += DummyMethod;
        mobjActionSettingShow += DummyMethod;
        mobjActionsHideMobileIp += DummyMethod;
        mobjActionsShowMobileIp += DummyMethod;
        mobjSteeringToggleOff += DummyMethod;
        mobjSteeringToggleOn += DummyMethod;
        mobjActionSettingHide += DummyMethod;
        mobjActionsSoundBtn += DummyMethod;
        mobjActionsUnlockCarMsg += DummyMethod;
        mobjActionsHideCarSelectionUI += DummyMethod;
        mobjActionsSetSound += DummyMethod;
        // mMsgShow takes a string, so it binds the string overload of DummyMethod.
        mMsgShow += DummyMethod;
        mobjActionDownloadGame += DummyMethod;
        mobjActionShowDownloadGame += DummyMethod;
        mobjActionPrivacyPolicyShow += DummyMethod;
        mobjPauseShow += DummyMethod;
        mobjPlayMenuAudio += DummyMethod;
        mobjStopMenuAudio += DummyMethod;
        mobjActionSteerSideChanged += DummyMethod;
    }

    void Awake()
    {

    }

    void OnDisable()
    {
        // Removes one copy of the no-op from each delegate. Once every other listener has also
        // left, the field becomes null, and raising it then throws NullReferenceException.
        mobjActionPauseShow -= DummyMethod;
        mobjActionAllHide -= DummyMethod;
        mobjActionConfirmShow -= DummyMethod;
        mobjActionLoadingShow -= DummyMethod;
        mobjActionLoadingHide -= DummyMethod;
        mobjActionSettingShow -= DummyMethod;
        mobjActionsControlShow -= DummyMethod;
        mobjActionsSoundBtn -= DummyMethod;
        mobjMsgBoxHide -= DummyMethod;
        mobjActionsHideMobileIp -= DummyMethod;
        mobjActionsShowMobileIp -= DummyMethod;
        mobjSteeringToggleOff -= DummyMethod;
        mobjSteeringToggleOn -= DummyMethod;
        mobjActionSettingHide -= DummyMethod;
        mobjActionsUnlockCarMsg -= DummyMethod;
        mobjActionsSetSound -= DummyMethod;
        mobjActionDownloadGame -= DummyMethod;
        mobjActionShowDownloadGame -= DummyMethod;
        mobjPauseShow -= DummyMethod;
        mobjActionsHideCarSelectionUI -= DummyMethod;
        mobjActionPrivacyPolicyShow -= DummyMethod;
        mMsgShow -= DummyMethod;
        mobjPlayMenuAudio -= DummyMethod;
        mobjStopMenuAudio -= DummyMethod;
        mobjActionSteerSideChanged -= DummyMethod;
    }

    /// <summary>
    /// Does nothing; its only role here is to be the listener added in OnEnable.
    /// </summary>
    void DummyMethod()
    {

    }

    /// <summary>
    /// Same no-op, with the signature mDelMsg requires.
    /// </summary>
    void DummyMethod(string _strMsg)
    {

    }

    /// <summary>
    /// Signature for events that carry a message text; mMsgShow uses it to pass the message box
    /// text.
    /// </summary>
    internal delegate void mDelMsg(string _strMsg);
    /// <summary>
    /// Each raise calls the handlers in subscription order, and a handler that throws stops the
    /// ones after it.
    /// </summary>
    internal static System.Action mobjActionPauseShow;
    internal static System.Action mobjActionAllHide;
    internal static System.Action mobjActionConfirmShow;
    internal static System.Action mobjActionLoadingShow;
    internal static System.Action mobjActionLoadingHide;
    internal static System.Action mobjActionSettingShow;
    internal static System.Action mobjActionsControlShow;
    internal static System.Action mobjActionsHideMobileIp;
    internal static System.Action mobjActionsShowMobileIp;
    internal static System.Action mobjActionsHideCarSelectionUI;
    internal static System.Action mobjActionShowDownloadGame;
    internal static System.Action mobjActionsUnlockCarMsg;
    internal static System.Action mobjActionsSoundBtn;
    internal static System.Action mobjActionsSetSound;
    internal static System.Action mobjSteeringToggleOff;
    internal static System.Action mobjSteeringToggleOn;
    internal static System.Action mobjMsgBoxHide;
    internal static System.Action mobjActionDownloadGame;
    internal static System.Action mobjActionPrivacyPolicyShow;
    internal static System.Action mobjActionSteerSideChanged;
    internal static mDelMsg mMsgShow;
    internal static System.Action mobjPauseShow;
    internal static System.Action mobjActionSettingHide;
    internal static System.Action mobjPlayMenuAudio;
    internal static System.Action mobjStopMenuAudio;
}
