// Stand-in for the Google Analytics plug-in: there is no analytics server here, so each hit is printed.
using UnityEngine;

public class GoogleAnalytics
{
    const string clientIdKey = "GoogleAnalyticsClientId";

    public static GoogleAnalytics Client { get; } = new GoogleAnalytics();

    /// <summary>
    /// Made once per install and kept in PlayerPrefs.
    /// </summary>
    public static string ClientId
    {
        get
        {
            if (PlayerPrefs.GetString(clientIdKey) == string.Empty)
                PlayerPrefs.SetString(clientIdKey, System.Guid.NewGuid().ToString("N"));
            return PlayerPrefs.GetString(clientIdKey);
        }
    }

    public static void StartTracking() { }

    public void SendEventHit(string category, string action, string label, int value = 0)
    {
        System.Console.WriteLine("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
