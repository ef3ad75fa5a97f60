/// <summary>
/// Asks for an interstitial ad by placement tag. Starts with an empty handler.
/// </summary>
public class Advertisement
{
    internal static System.Action<string> mActionShowInterAd = delegate { };
}
