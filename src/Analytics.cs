/// <summary>
/// Gameplay events, sent as Google Analytics event hits.
/// </summary>
public class Analytics
{
    internal static void mLogEvent(string _strCategory, string _strAction, string _strLabel, int _iValue)
    {
        GoogleAnalytics.Client.SendEventHit(_strCategory, _strAction, _strLabel, _iValue);
    }
}
