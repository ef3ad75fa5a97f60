/*
 * Drives the simulated engine for the command loop in Program. Start gives the engine the scene
 * list and Build as its scene builder, queues a level and runs one frame, during which the load
 * happens and Build fills the new scene. Tap and Wait then push input and advance time one frame
 * at a time, FrameLength seconds each. Status reads back which tagged panels are active, plus the
 * time scale and volume.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for one scene: the build's scene list, and the objects a scene file would hold,
/// made with the game's components and their serialized fields. Every scene loaded holds these.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Seconds given to each frame that Start, Tap and Wait run. Wait divides by it, so waiting 1
    /// second runs 20 frames.
    /// </summary>
    public const float FrameLength = 0.05f;
    /// <summary>
    /// A scene's place here is its index for Application.loadedLevel and LoadLevel(int): Home is 1
    /// and Level_1 is 4.
    /// </summary>
    public static readonly string[] Scenes = { "Splash", "Home", "CarSelection", "LevelSelection", "Level_1", "Level_2", "Level_3", "Level_4", "Level_5" };
    /// <summary>
    /// Each name is both an object under the canvas and that object's tag. Status lists a name only
    /// while its tagged object is active, so a panel hidden with SetActive(false) drops out of the
    /// list.
    /// </summary>
    public static readonly string[] Panels = { "PauseMenu", "Died", "LevelDone", "Confirm", "Loading", "MsgBox", "Settings", "ControlSettings", "UnlockMsg" };

    /// <summary>
    /// Sets the build's scene list, loads the scene and runs its first frame.
    /// </summary>
    public static void Start(string name)
    {
        // Both must be set before the load, because the engine calls sceneBuilder during the load
        // and maps the name to an index through this list.
        Engine.scenes = Scenes;
        Engine.sceneBuilder = Build;
        // Only queues the level. The Frame below loads it and runs Build before it sends Start and
        // Update to the new objects.
        Application.LoadLevel(name);
        Engine.Frame(FrameLength);
    }

    /// <summary>
    /// A tap on a button wired to that method, then a frame.
    /// </summary>
    public static void Tap(string objectName, string method, object argument = null)
    {
        // Find skips inactive objects, so tapping a button inside a hidden panel prints "No
        // object".
        GameObject target = GameObject.Find(objectName);
        if (target == null)
            Console.WriteLine("No object " + objectName);
        else
            target.SendMessage(method, argument, SendMessageOptions.RequireReceiver);
        // Runs even when the object was missing, so every tap command advances time by one frame.
        Engine.Frame(FrameLength);
    }

    /// <summary>
    /// Frames until that many seconds have passed.
    /// </summary>
    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.12 s is 2.4 frames and runs 2, while 0.02 s rounds to 0 and
        // runs none.
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++)
            Engine.Frame(FrameLength);
    }

    /// <summary>
    /// The scene, its open panels, the time scale and the volume.
    /// </summary>
    public static string Status()
    {
        // Panels appear in the order of the Panels array, not the order they opened. Time scale
        // and volume are formatted with the current culture.
        return "[" + Application.loadedLevelName + "] open: " + string.Join(", ", Panels.Where(p => GameObject.FindGameObjectWithTag(p) != null))
            + " | time scale " + Time.timeScale + " | volume " + AudioListener.volume;
    }

    /// <summary>
    /// AddComponent sends Awake and OnEnable at once, so a lookup a component makes in Awake finds
    /// only objects made before it. Start comes on the next frame, when the whole scene exists.
    /// </summary>
    static void Build(string name)
    {
        new GameObject("GUIActions").AddComponent<GUIActions>();

        GameObject canvas = new GameObject("Canvas");
        foreach (string panel in Panels)
            Child(panel, canvas).tag = panel;
        // Find works here only because the MsgBox panel made in the loop above is still active. If
        // it were hidden, Find would give null and Child would throw.
        Child("Text", GameObject.Find("MsgBox")).AddComponent<Text>();
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GUIListener>();

        // Serialize sets private fields after AddComponent, so HomeUi's Awake and OnEnable have
        // already run with these fields unset. Only Start, on the next frame, sees them.
        GameObject home = new GameObject("HomeUi");
        HomeUi homeUi = home.AddComponent<HomeUi>();
        Serialize(homeUi, "mstrRateUsLink", "https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        Serialize(homeUi, "mstrMoreGamesLink", "https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID");
        // Each button name becomes a child of HomeUi, and the children are stored as a GameObject
        // array in this order.
        Serialize(homeUi, "mobjBtns", new[] { "PlayBtn", "MoreGamesBtn", "RateUsBtn", "SettingsBtn" }.Select(b => Child(b, home)).ToArray());

        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("Analytics").AddComponent<Analytics_ToUse>();
        new GameObject("GameServices").AddComponent<GameServices>();
        // FindGameObjectsWithTag returns objects in creation order, so the first character of the
        // car unlock string refers to SchoolBus and the second to CityBus.
        new GameObject("SchoolBus").tag = "Cars";
        new GameObject("CityBus").tag = "Cars";

        GameObject bus = new GameObject("Bus");
        bus.AddComponent<RCCCarControllerV2>();
        Child("Body", bus).AddComponent<BoxCollider>().size = new Vector3(2.5f, 3f, 10f);
        GameObject wheel = Child("Wheel", bus);
        wheel.transform.position = new Vector3(1f, -1f, 3f);
        wheel.AddComponent<WheelCollider>().wheelDampingRate = 0.25f;
        wheel.AddComponent<ReposSelf>();

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0f, 0f, -6.5f);
        player.AddComponent<RCCEnterExitPlayer>();

        GameObject zones = new GameObject("BrakeZones");
        RCCAIBrakeZonesContainer container = zones.AddComponent<RCCAIBrakeZonesContainer>();
        // Makes two zones. BrakeZone1 sits at z 40 with no turn, and BrakeZone2 sits at z 80
        // turned 90 degrees about y. Each is appended to the container's list in that order.
        for (int i = 1; i <= 2; i++)
        {
            GameObject zone = Child("BrakeZone" + i, zones);
            zone.transform.position = new Vector3(0f, 0f, 40f * i);
            zone.transform.rotation = Quaternion.Euler(0f, 90f * (i - 1), 0f);
            zone.AddComponent<BoxCollider>().size = new Vector3(8f, 2f, 4f);
            zone.AddComponent<RCCAIBrakeZone>();
            container.brakeZones.Add(zone.transform);
        }

        new GameObject("GasPedal").AddComponent<RCCNGUIController>();
        // Prints "OnLoad: null" when no texture came, else the length of the texture's raw data.
        WWWTextureLoader.Create().OnLoad += texture =>
            Console.WriteLine(texture == null ? "OnLoad: null" : "OnLoad: a texture of " + texture.GetRawTextureData().Length + " bytes");
    }

    /// <summary>
    /// The parent setter also adds the child to the parent's children list. activeInHierarchy and
    /// GetComponentInChildren rely on that link.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Serialize(object component, string field, object value)
    {
        // Looks only at fields declared on the component's own type, because private fields of a
        // base class aren't returned with these flags. An unknown field name makes GetField return
        // null, so SetValue throws a NullReferenceException. A value of the wrong type throws an
        // ArgumentException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
