// Stand-in for the Unity engine, which can't be had here: physics rays against box colliders, gizmos
// and labels printed in place of drawn, downloads, the machine's details and the Android Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The nearest box of an active object that the ray meets within maxDistance; each box is its
        /// collider's size around its object's position, along the world's axes.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null))
            {
                Vector3 min = box.transform.position - box.size * 0.5f, max = box.transform.position + box.size * 0.5f;
                float enter = 0, exit = nearest;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (direction[axis] == 0)
                    {
                        if (origin[axis] < min[axis] || origin[axis] > max[axis])
                            exit = -1;
                        continue;
                    }
                    float near = (min[axis] - origin[axis]) / direction[axis], far = (max[axis] - origin[axis]) / direction[axis];
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// Nothing is drawn here: each cube is printed in world space.
    /// </summary>
    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; } = new Matrix4x4(Vector3.zero, Quaternion.identity);
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("Gizmos: cube at " + matrix.MultiplyPoint(center) + " size " + size + " " + color);
        }
    }

    /// <summary>
    /// A label is printed when it first shows, not again each frame while it stays.
    /// </summary>
    public static class GUI
    {
        static HashSet<string> shown = new HashSet<string>(), showing = new HashSet<string>();

        public static void Label(Rect position, string text)
        {
            string label = "GUI: label \"" + text + "\" at " + position;
            if (showing.Add(label) && !shown.Contains(label))
                Console.WriteLine(label);
        }

        internal static void EndFrame()
        {
            shown = showing;
            showing = new HashSet<string>();
        }
    }

    /// <summary>
    /// Fetches for real, http with HttpClient and file: from disk, before the next frame: frames here
    /// are simulated time, so the download takes none of it.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        byte[] data;

        public WWW(string url)
        {
            try
            {
                data = url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; }
        public Texture2D texture => new Texture2D(data);

        /// <summary>
        /// Lets go of the downloaded bytes.
        /// </summary>
        public void Dispose() => data = null;
    }

    /// <summary>
    /// This machine's values where .NET has them; no model and no graphics device: zero and empty text.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceModel => string.Empty;
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsDeviceID => 0;
        public static int graphicsDeviceVendorID => 0;
        public static int graphicsShaderLevel => 0;
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => string.Empty;
        public static string graphicsDeviceVendor => string.Empty;
        public static string graphicsDeviceVersion => string.Empty;
        public static bool supportsAccelerometer => false;
        public static bool supportsLocationService => false;
        public static bool supportsVibration => false;
        public static bool supportsRenderTextures => false;
        public static bool supportsImageEffects => false;
        public static bool supportsShadows => false;
    }

    /// <summary>
    /// The Java bridge needs an Android device: each call is printed, a setter's call gives the object
    /// back, and a static field gives its name.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
