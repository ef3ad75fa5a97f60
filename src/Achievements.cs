using UnityEngine;

/// <summary>
/// The home screen's Play Games buttons. ShowAchievements starts with an empty handler.
/// </summary>
public class Achievements
{
    internal static System.Action ShowAchievements = delegate { };

    internal static void ShowMoreGames(string _strLink)
    {
        Application.OpenURL(_strLink);
    }
}
