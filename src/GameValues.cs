/// <summary>
/// Choices that last across scenes.
/// </summary>
public class GameValues
{
    /// <summary>
    /// The name of the chosen car's object.
    /// </summary>
    internal static string mstrCarSelected;
}
