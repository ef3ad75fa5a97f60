using UnityEngine;

/// <summary>
/// The player's settings and unlocked cars, kept in PlayerPrefs.
/// </summary>
public class DelegateContainer
{
    const string mstrSoundKey = "Sound";
    const string mstrSteerSideKey = "SteerSideIsLhs";
    const string mstrSteerControlKey = "SteerControl";
    const string mstrCarUnlockKey = "CarUnlockStatus";

    /// <summary>
    /// Sound is on in a new install.
    /// </summary>
    internal static bool getSoundStatus()
    {
        return PlayerPrefs.GetInt(mstrSoundKey, 1) == 1;
    }

    internal static void setSoundStatus(bool _bIsOn)
    {
        PlayerPrefs.SetInt(mstrSoundKey, _bIsOn ? 1 : 0);
    }

    internal static void setSteerControlSideIsLhs(bool _bIsLhs)
    {
        PlayerPrefs.SetInt(mstrSteerSideKey, _bIsLhs ? 1 : 0);
    }

    internal static void setSteerControlSelected(int _iCode)
    {
        PlayerPrefs.SetInt(mstrSteerControlKey, _iCode);
    }

    /// <summary>
    /// A character a car, in the order of the objects tagged "Cars"; '1' is unlocked. A new install
    /// has the first car.
    /// </summary>
    internal static string getCarUnlockStatus()
    {
        string _strStatus = PlayerPrefs.GetString(mstrCarUnlockKey);
        return _strStatus == string.Empty ? "1" : _strStatus;
    }
}
