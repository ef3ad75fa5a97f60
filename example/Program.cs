using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the scene named on the command line (Home by default), then reads one command a
/// line until the input ends or the game quits:
///   &lt;object&gt; &lt;method&gt; [argument]   a tap on a button wired to that method
///   key &lt;name&gt;                     that key down for one frame (escape is the back key)
///   wait &lt;seconds&gt;                  frames until that much time has passed
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        Scene.Start(args.Length > 0 ? args[0] : "Home");
        Console.WriteLine(Scene.Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
                continue;
            if (words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Scene.Wait(seconds);
            else if (words[0] == "key" && Enum.TryParse(words[1], true, out KeyCode key))
                Engine.Frame(Scene.FrameLength, key);
            else
                Scene.Tap(words[0], words[1], words.Length > 2 ? Argument(words[2]) : null);
            Console.WriteLine(Scene.Status());
        }
    }

    /// <summary>
    /// A number, true/false, or text.
    /// </summary>
    static object Argument(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
            return number;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
            return real;
        if (bool.TryParse(text, out bool flag))
            return flag;
        return text;
    }
}
