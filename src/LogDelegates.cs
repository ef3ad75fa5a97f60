/// <summary>
/// Level results for analytics: level number, whole minutes played, and whether the player goes on
/// (next level or replay). Each starts with an empty handler.
/// </summary>
public class LogDelegates
{
    internal static System.Action<int, int, bool> mdelLevelCompletedLog = delegate { };
    internal static System.Action<int, int, bool> mdelLevelFailedLog = delegate { };
    internal static System.Action<int, int> mdelLevelLeftLog = delegate { };
}
