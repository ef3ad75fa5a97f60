using UnityEngine;

/// <summary>
/// Static mission and app events. Each starts with an empty handler, so any can be raised before a
/// listener has subscribed.
/// </summary>
public class ActionContainer
{
    internal static System.Action mStartSound = DummyMethod;
    internal static System.Action mobjMissionRestart = DummyMethod;
    internal static System.Action mobjActionObstacleHit = DummyMethod;
    internal static System.Action mobjMissionDone = DummyMethod;
    internal static System.Action mobjSaveData = SaveData;
    internal static System.Action mobjMissionNextLevel = DummyMethod;
    internal static System.Action mobjHomeClicked = DummyMethod;

    static void DummyMethod()
    {

    }

    /// <summary>
    /// Writes the player's data, so settings stay across runs.
    /// </summary>
    static void SaveData()
    {
        PlayerPrefs.Save();
    }
}
