// Stand-in for Unity, with only the members called here. A bundle is a zip of .wav and .png files.
using System.Collections;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { DontUnloadUnusedAsset = 32 }

    public class Object { public string name; public HideFlags hideFlags; }

    public class AudioClip : Object { public float length; }
    public class Texture2D : Object { public int width, height; }

    /// <summary>
    /// Vector2 keeps neither coordinate in this stub, unlike Unity, which stores x and y.
    /// </summary>
    public struct Vector2 { public Vector2(float x, float y) { } }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float width, height;
        /// <summary>
        /// x and y are dropped here, unlike Unity's Rect, which keeps its position.
        /// </summary>
        public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName) { components.ForEach(component => Send(component, methodName)); }

        private static void Send(Component component, string methodName)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Unlike Unity, the child stays in any old parent's list, and a null parent throws instead
        /// of making the child a root.
        /// </summary>
        public void SetParent(Transform parent) { this.parent = parent; parent.children.Add(this); }

        public Transform Find(string path)
        {
            return path.Split('/').Aggregate(this, (found, name) => found == null ? null : found.children.Find(child => child.gameObject.name == name));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        private static float time;
        private static readonly Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

        // Runs to a yield, then waits for PassTime to let its WaitForSeconds pass.
        public void StartCoroutine(IEnumerator routine) { Resume(routine); }

        public static void PassTime(float seconds)
        {
            time += seconds;
            waiting.Keys.Where(routine => waiting[routine] <= time).ToList().ForEach(Resume);
        }

        private static void Resume(IEnumerator routine)
        {
            waiting.Remove(routine);
            if (routine.MoveNext())
            {
                waiting[routine] = time + ((WaitForSeconds)routine.Current).seconds;
            }
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>
        /// Play only sets a flag, so unlike Unity, isPlaying stays true after the clip's length
        /// passes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AssetBundle : Object
    {
        private readonly List<Object> assets = new List<Object>();

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            AssetBundle bundle = new AssetBundle();
            foreach (ZipArchiveEntry entry in new ZipArchive(new MemoryStream(binary)).Entries)
            {
                byte[] data = new byte[entry.Length];
                entry.Open().ReadExactly(data);
                // Sizes from the WAV and PNG headers
                Object asset = entry.Name.EndsWith(".wav")
                    ? new AudioClip { length = (float)BitConverter.ToInt32(data, 40) / BitConverter.ToInt32(data, 28) }
                    : new Texture2D { width = data[18] << 8 | data[19], height = data[22] << 8 | data[23] };
                asset.name = entry.Name;
                bundle.assets.Add(asset);
            }
            return bundle;
        }

        public Object LoadAsset(string name) { return assets.Find(asset => asset.name.Equals(name, StringComparison.OrdinalIgnoreCase)); }
        public T[] LoadAllAssets<T>() where T : Object { return assets.OfType<T>().ToArray(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { public Sprite sprite; }
}
