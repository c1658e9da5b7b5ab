// Stand-in for the Unity engine's services: Time, Debug, Application, PlayerPrefs, Resources
// (assets read from Resources/<name>.json or .txt beside the program), RemoteSettings (the
// remote-config service), SceneManager, Input and the CrossPlatformInput devices, Animator
// (with a blank placeholder controller), audio mixers, Sprite, Rigidbody, Canvas.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>
        /// The folder of the save and of PlayerPrefs; the host or a test may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in the persistent data folder, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                // The file is reread whenever persistentDataPath changes, so pointing that path at
                // a new folder starts from that folder's values. Unity keeps PlayerPrefs apart
                // from that folder.
                if (_loadedFrom != FilePath)
                {
                    _loadedFrom = FilePath;
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>
    /// Loads Resources/&lt;path&gt;.json (an asset's serialized fields, by field name) or
    /// Resources/&lt;path&gt;.txt (a TextAsset) from beside the program; null when there is none.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
            {
                string found = new[] { ".txt", ".json" }.Select(e => file + e).FirstOrDefault(File.Exists);
                return found == null ? null : (T)(Object)new TextAsset(File.ReadAllText(found));
            }
            if (!File.Exists(file + ".json")) return null;
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
            {
                Populate(asset, doc.RootElement);
            }
            return asset;
        }

        private static void Populate(object target, JsonElement json)
        {
            for (Type type = target.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement value;
                    if (json.TryGetProperty(f.Name, out value)) f.SetValue(target, Read(f.FieldType, value));
                }
            }
        }

        private static object Read(Type type, JsonElement json)
        {
            if (json.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return json.GetString();
            if (type == typeof(Sprite)) return new Sprite { name = json.GetString() };
            if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = json.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Read(element, items[i]), i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(type.GetGenericArguments()[0], item));
                return list;
            }
            object instance = Activator.CreateInstance(type, true);
            Populate(instance, json);
            return instance;
        }
    }

    /// <summary>
    /// The remote-config service: holds no keys until the host or a test sets some with Set.
    /// </summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        private static Dictionary<string, string> _values = new Dictionary<string, string>();

        public static bool HasKey(string key) { return _values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? _values[key] : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(_values[key], CultureInfo.InvariantCulture) : defaultValue; }

        /// <summary>
        /// The service's answer: replaces the keys and raises Updated.
        /// </summary>
        public static void Set(Dictionary<string, string> values)
        {
            _values = new Dictionary<string, string>(values);
            if (Updated != null) Updated();
        }
    }

    public static class Input
    {
        private static bool _mouseDown;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is ever reported pressed, and any other button always gives false, unlike
        /// Unity, which reports every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }

        /// <summary>
        /// A press at a screen position, seen by GetMouseButtonDown during the next frame.
        /// </summary>
        public static void PressMouse(Vector3 position)
        {
            EngineLoop.Post(() =>
            {
                mousePosition = position;
                _mouseDown = true;
            });
        }

        internal static void EndFrame()
        {
            _mouseDown = false;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.EndFrame();
        }
    }

    public class Sprite : Object { }

    public class Rigidbody : Component { }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    /// <summary>
    /// A blank placeholder for an animation controller: which bool or trigger parameter selects
    /// which state. A state's normalizedTime counts its seconds.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public string defaultState = "Idle";
        public List<StateSwitch> switches = new List<StateSwitch>();

        [Serializable]
        public class StateSwitch
        {
            public string parameter;
            public string whenTrue;
            public string whenFalse;
        }
    }

    public struct AnimatorStateInfo
    {
        private string _name;
        public float normalizedTime { get; private set; }

        internal AnimatorStateInfo(string name, float time) { _name = name; normalizedTime = time; }

        public bool IsName(string name) { return _name == name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private string _state;
        private float _stateTime;

        public string CurrentState { get { return _state ?? (runtimeAnimatorController == null ? "" : runtimeAnimatorController.defaultState); } }

        /// <summary>
        /// Changes the state at once through the controller's switches, with no transition as in
        /// Unity. A parameter with no matching switch changes nothing.
        /// </summary>
        public void SetBool(string name, bool value) { Switch(name, value); }
        public void SetTrigger(string name) { Switch(name, true); }

        /// <summary>
        /// layerIndex is ignored, because the whole Animator has one state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(CurrentState, _stateTime); }

        private void Switch(string parameter, bool value)
        {
            if (runtimeAnimatorController == null) return;
            foreach (RuntimeAnimatorController.StateSwitch s in runtimeAnimatorController.switches)
            {
                string next = value ? s.whenTrue : s.whenFalse;
                if (s.parameter == parameter && !string.IsNullOrEmpty(next))
                {
                    _state = next;
                    _stateTime = 0;
                }
            }
        }

        /// <summary>
        /// Runs on unscaled time, as the hint prefabs' animators are set to.
        /// </summary>
        private void Update() { _stateTime += Time.unscaledDeltaTime; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and always returns true, whereas Unity returns false when the mixer
        /// exposes no parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        /// <summary>
        /// Returns false for a name never set here, whereas Unity reads the current value of any
        /// exposed parameter.
        /// </summary>
        public bool GetFloat(string name, out float value) { return _values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene takes effect at the end of the frame: the scene's objects (not those kept with
    /// DontDestroyOnLoad) are destroyed and the host's SceneBuilder builds scene i.
    /// </summary>
    public static class SceneManager
    {
        public static Action<int> SceneBuilder;
        private static int _pending = -1;

        public static void LoadScene(int sceneBuildIndex) { _pending = sceneBuildIndex; }

        internal static void EndFrame()
        {
            if (_pending < 0) return;
            int scene = _pending;
            _pending = -1;
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (go.transform.parent == null && !go.KeptOnLoad) EngineLoop.DestroyNow(go);
            }
            EngineLoop.Building = true;
            try
            {
                if (SceneBuilder != null) SceneBuilder(scene);
            }
            finally
            {
                EngineLoop.EndBuild();
            }
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    public static class CrossPlatformInputManager
    {
        private static readonly HashSet<string> _up = new HashSet<string>();
        private static readonly HashSet<string> _upNext = new HashSet<string>();

        public static bool GetButtonUp(string name) { return _up.Contains(name); }

        /// <summary>
        /// The button is released: GetButtonUp is true during the next frame.
        /// </summary>
        public static void SetButtonUp(string name)
        {
            EngineLoop.Post(() => _up.Add(name));
        }

        internal static void EndFrame() { _up.Clear(); }
    }

    /// <summary>
    /// An on-screen joystick: the host moves it with SetJoystickPositionRaw.
    /// </summary>
    public class Joystick : MonoBehaviour
    {
        private Vector2 _position;

        public Vector2 GetJoystickPositionRaw() { return _position; }
        public void SetJoystickPositionRaw(Vector2 position) { _position = position; }
    }
}
