// Stand-in for the Unity engine's services and built-in components: Time, Application, Screen,
// Input, Debug, PlayerPrefs, WWW, ScreenCapture, the asset types, Camera, Animator, AudioSource,
// ParticleSystem, CharacterController, the physics messages and the immediate-mode GUI. Nothing is
// rendered, simulated or played: each component only keeps its state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { Catalan, English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static string identifier { get { return EngineHost.identifier; } }
        /// <summary>
        /// Reading the path also creates the folder. The folder is EngineHost.persistentDataPath,
        /// unlike Unity, where the platform chooses a folder for each app.
        /// </summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.persistentDataPath); return EngineHost.persistentDataPath; } }
        public static NetworkReachability internetReachability { get { return EngineHost.internetReachability; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture) culture = culture.Parent;
                // Walks up to the neutral culture and matches its English name against this short
                // enum. So en-GB gives English, and any language missing here gives Unknown, where
                // Unity knows many more languages.
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address; no browser is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum KeyCode { C, E, Q, X, Z }

    /// <summary>Reads what the host fed through EngineHost.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return EngineHost.keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
        public static float GetAxisRaw(string axisName) { return EngineHost.axes.TryGetValue(axisName, out float value) ? value : 0f; }
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { EngineHost.log.Add("Error: " + message); }
    }

    /// <summary>Saved in a file under the persistent data path, so saved values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        /// <summary>
        /// Unity uses each platform's own store; here all values live in one text file, one line
        /// per key. Each line holds a type letter (i, f or s), the escaped key and the escaped
        /// value, separated by tabs, so SetInt with key coins and value 5 writes the line i, tab,
        /// coins, tab, 5.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
                        values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                            : parts[0] == "f" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every Set rewrites the whole file at once, so nothing waits for a save call or for
            // quitting, as it does in Unity.
            File.WriteAllLines(FilePath, values.Select(pair => (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))));
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FilePath);
        }
    }

    /// <summary>Downloads a file:// or http(s):// address; a failed download gives an error, an empty text and no texture.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            try { download = url.StartsWith("file://") ? Task.FromResult(File.ReadAllBytes(new Uri(url).LocalPath)) : client.GetByteArrayAsync(url); }
            catch (Exception e) { download = Task.FromException<byte[]>(e); }
            download.ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public bool isDone { get { return download.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
        /// <summary>
        /// Only the size in the PNG header is read and no pixels are decoded; data that is not a
        /// PNG gives null in this stub.
        /// </summary>
        public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is rendered, so the capture is a blank image of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4);

        /// <summary>Reads the size from a PNG header; anything else is no texture.</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            return new Texture2D(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
        }

        /// <summary>A blank (transparent) PNG of this size.</summary>
        internal byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width)); header.Write(BigEndian(height)); header.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var raw = new MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) zlib.Write(row);
            }
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int value) { return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian((int)~crc));
        }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is played, so isPlaying stays true once set, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineHost.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>No state machine runs, so no state carries a tag.</summary>
        public bool IsTag(string tag) { return false; }
    }

    /// <summary>Keeps its parameters and layer weights; a trigger stays set, since no state machine uses it up.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetTrigger(string name) { bools[name] = true; }
        public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }
        public float GetLayerWeight(int layer) { return layerWeights.TryGetValue(layer, out float weight) ? weight : 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
    }

    /// <summary>Plays on awake and stays alive until stopped; no particle is simulated.</summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; } = true;
        public void Play(bool withChildren = true) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Alive only mirrors isPlaying, while Unity also counts particles still living after Stop.
        /// </summary>
        public bool IsAlive(bool withChildren = true) { return isPlaying; }
    }

    /// <summary>Moves its transform; nothing collides.</summary>
    public class CharacterController : Component
    {
        /// <summary>
        /// Unlike Unity's Move, this returns no CollisionFlags and is never stopped by any
        /// obstacle.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    #region Immediate-mode GUI
    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIContent
    {
        public static GUIContent none { get; } = new GUIContent();
    }

    /// <summary>Draws nothing; a button is pressed when the host's click for this frame lies inside its rect.</summary>
    public static class GUI
    {
        public static Color backgroundColor = Color.white;

        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(position); }

        static bool Pressed(Rect position)
        {
            // A click presses at most one button: the first button drawn whose rect holds the
            // point clears it. EngineHost then drops any unused click after OnGUI.
            if (EngineHost.click == null || !position.Contains(EngineHost.click.Value)) return false;
            EngineHost.click = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void Box(GUIContent content, GUIStyle style) { }
    }
    #endregion

    #region Attributes
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    #endregion
}
