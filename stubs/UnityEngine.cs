// Stand-in for the Unity engine (UnityEngine): a plain object model with Unity's life cycle, coroutines,
// Invoke, PlayerPrefs and Resources. No rendering and no physics; positions are plain world values.
// The host's player (scene builders, prefabs, frames and typed player actions) is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, unlike Unity, whose ToString appends the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Transform parent = null, bool instantiateInWorldSpace = false) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Player.Clone(source, parent);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj) { Player.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            // Marks the root of any object passed, unlike Unity, where DontDestroyOnLoad only
            // works on root objects and warns for others.
            go.Root.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Player.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset, kept;
        private bool _active = true;
        public Transform transform;

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a plain GameObject gets
            // a Transform and only UI objects get a RectTransform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (parent != null) transform.SetParent(parent);
            Player.objects.Add(this);
        }

        internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }
        internal bool IsAsset { get { return Root.asset; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            if (value) Player.Awaken(this);
            else Player.StopInactive();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Player.Awaken(this);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Player.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
        }

        public static GameObject Find(string name)
        {
            return Player.Named(name).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed) throw new InvalidOperationException("The " + GetType().Name + " has been destroyed but is still used.");
            var coroutine = new Coroutine { owner = this };
            coroutine.stack.Push(routine);
            Player.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines() { Player.coroutines.RemoveAll(c => c.owner == this); }

        // Only coroutines started by name stop this way, as in Unity; these scripts start none by name.
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time) { Player.Later(time, this, () => Player.Call(this, methodName, new object[0])); }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// worldPositionStays is ignored and position is a plain field that does not follow the
        /// parent, unlike Unity, where a child's world position is derived from its parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = newParent;
            if (newParent != null) newParent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Writes sizeDelta directly, which matches Unity only when the anchors meet; Unity
            // works the size out from the current anchors.
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public class ScriptableObject : Object { }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal Coroutine waitFor;
        internal bool done;

        // Runs until the next yield: a nested IEnumerator runs at once, the others wait.
        internal void Step()
        {
            if (Time.time < resumeAt || (waitFor != null && !waitFor.done)) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                if (current is Coroutine other && !other.done) waitFor = other;
                return;
            }
            done = true;
            Player.coroutines.Remove(this);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 60f;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size, unlike Unity, where Screen reports the real window or device size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// The first active Camera found, unlike Unity, which returns the camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Returns the world point unchanged, unlike Unity, which projects it through the camera;
        /// with a null camera Unity also uses the point's x and y as they are.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Out.WriteLine("log: " + message); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// The upper bound is never reached here, unlike Unity, whose float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Input
    {
        public static int touchCount;
    }

    public static class PlayerPrefs
    {
        private const string File = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                return values ?? (values = System.IO.File.Exists(File)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, string>());
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
    }

    public static class Resources
    {
        // A ScriptableObject filled from Resources/<path>.json beside the program; a field of a Unity
        // object type holds an asset's name: a registered prefab, else a blank placeholder.
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!System.IO.File.Exists(file)) return null;
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            settings.Converters.Add(new AssetReference());
            JsonConvert.PopulateObject(System.IO.File.ReadAllText(file), asset, settings);
            Player.assets.Add(asset);
            return asset;
        }

        private class AssetReference : JsonConverter
        {
            public override bool CanWrite { get { return false; } }
            public override bool CanConvert(Type type) { return typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type); }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { }

            public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
            {
                var assetName = (string)JToken.Load(reader);
                if (assetName == null) return null;
                GameObject prefab;
                if (Player.prefabs.TryGetValue(assetName, out prefab))
                    return type == typeof(GameObject) ? prefab : (object)prefab.GetComponent(type);
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
                var placeholder = (Object)Activator.CreateInstance(type);
                placeholder.name = assetName;
                return placeholder;
            }
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip audioClip) { Player.Out.WriteLine("sound: " + (audioClip == null ? "none" : audioClip.name)); }
        public void Play() { Player.Out.WriteLine("music: " + (clip == null ? "none" : clip.name)); }
    }

    public class Animator : Behaviour
    {
        internal string trigger;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // Animation events the host gives a trigger: the clip calls this method on the same object.
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            trigger = name;
            string method;
            if (events.TryGetValue(name, out method)) Player.Later(0, this, () => gameObject.SendMessage(method));
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public readonly string menuItem;
        public ContextMenuAttribute(string itemName) { menuItem = itemName; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }
    }
}
