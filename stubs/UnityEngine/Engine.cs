// Stand-in for the Unity engine, which can't be had here: the frame loop, time, input, scenes and
// saved preferences. The host (the example or a test) sets the build's scenes and what makes a
// scene's objects, then runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The build's scenes; a scene's index is its place here.
        /// </summary>
        public static string[] scenes = new string[0];
        /// <summary>
        /// Makes the objects a scene file would hold, for the scene named.
        /// </summary>
        public static Action<string> sceneBuilder;
        /// <summary>
        /// Set by Application.Quit: the host stops.
        /// </summary>
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingLevel;
        static readonly List<Routine> routines = new List<Routine>();
        static float time;
        static int frame;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float until;
            internal int frame;
        }

        /// <summary>
        /// One frame of that many seconds, with those keys down: a level load asked for earlier, Start,
        /// Update, coroutines and Invokes that fall due, OnGUI; then the keys are released.
        /// </summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            if (pendingLevel != null)
                Load();
            frame++;
            Input.down = keys;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            foreach (MonoBehaviour behaviour in Live())
                if (!behaviour.started && behaviour.isLive)
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            Send("Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (frame > routine.frame && time >= routine.until)
                    Resume(routine);
            Send("OnGUI");
            GUI.EndFrame();
            Input.down = new KeyCode[0];
        }

        static List<MonoBehaviour> Live()
        {
            return AllComponents().OfType<MonoBehaviour>().Where(b => b.isLive).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.isLive)
                    behaviour.Message(message);
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
            routines.Add(routine);
        }

        /// <summary>
        /// The old scene's objects, coroutines and labels are gone, and the new scene's objects made.
        /// </summary>
        static void Load()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    Object.Destroy(go);
            routines.Clear();
            GUI.EndFrame();
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(scenes, name);
            Time.timeSinceLevelLoad = 0;
            sceneBuilder?.Invoke(name);
        }

        internal static IEnumerable<Component> AllComponents() => objects.SelectMany(o => o.components).ToList();
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// The unscaled sum of the frames run: simulated time, not the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(System.Globalization.CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

        /// <summary>
        /// Takes effect at the start of the next frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.scenes[index]);
        }

        /// <summary>
        /// There is no browser here: the address is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            foreach (Component component in Engine.AllComponents())
                component.Message("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// Kept in one file in the working directory, a key and its value a line, read back at the next start.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value) => prefs[key] = value;

        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value.ToString();

        public static void Save() => File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value));

        public static void DeleteAll() => prefs.Clear();
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
