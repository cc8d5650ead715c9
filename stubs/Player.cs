// Stand-in for the Unity engine's player loop (UnityEngine): scene builders and prefabs registered by the
// host, frames of 1/60 s with Awake, Start, Update, Invoke, coroutines and Destroy as in Unity, and the
// typed player actions: click NAME, tap NAME, wait SECONDS, show, menu ITEM, # comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static TextWriter Out = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Tuple<int, float, Object, Action>> timers = new List<Tuple<int, float, Object, Action>>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static bool building, inFrame;
        private static string nextScene;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Marks a hierarchy as an asset (never in a scene, never awake) that Resources can name.
        public static GameObject Prefab(string name, GameObject prefab)
        {
            prefab.asset = true;
            prefabs[name] = prefab;
            return prefab;
        }

        // Objects made inside wake after all of them are built, so wired fields are set.
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in objects.ToList()) Awaken(go);
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.IsAsset); }

        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy || go.IsAsset) return;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", new object[0]);
            }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void StopInactive() { coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy); }

        internal static void Later(float delay, Object owner, Action action) { timers.Add(Tuple.Create(Time.frameCount, Time.time + delay, owner, action)); }

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Call(object target, string name, object[] args)
        {
            var key = target.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = AllMethods(target.GetType()).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null) return;
            // An exception thrown by a message leaves Frame at this point, so later behaviours,
            // timers and coroutines of that frame are skipped; Unity instead logs the exception
            // and goes on with the next script.
            try
            {
                var result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour owner) owner.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        private static object ShallowCopy(object source)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, null);
        }

        // Clones a hierarchy; references inside it point at the copies.
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            // Only fields holding one Object, an Object array or a UnityEvent are remapped; a List
            // of references still points at the source's objects, while Unity's Instantiate remaps
            // serialized lists too.
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        Object mapped;
                        if (value is Object reference && map.TryGetValue(reference, out mapped)) field.SetValue(component, mapped);
                        else if (value is Object[] array)
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                                if (remapped[i] != null && map.TryGetValue(remapped[i], out mapped)) remapped[i] = mapped;
                            field.SetValue(component, remapped);
                        }
                        else if (value is Events.UnityEvent unityEvent)
                        {
                            var events = new Events.UnityEvent { listeners = unityEvent.listeners.ToList() };
                            foreach (var call in unityEvent.persistent)
                                events.persistent.Add(Tuple.Create(call.Item1 != null && map.TryGetValue(call.Item1, out mapped) ? mapped : call.Item1, call.Item2, call.Item3));
                            field.SetValue(component, events);
                        }
                    }
            objects.AddRange(map.Values.OfType<GameObject>());
            copy.transform.SetParent(parent);
            Awaken(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)ShallowCopy(source);
            map[source] = copy;
            copy.asset = copy.kept = false;
            copy.components = new List<Component>();
            foreach (var component in source.components)
            {
                // MemberwiseClone copies every field, private ones included, and leaves lists,
                // dictionaries and other reference fields shared with the source; Unity's
                // Instantiate copies only serialized fields, so the copy gets its own lists and
                // non-serialized fields start from their initial values.
                var part = (Component)ShallowCopy(component);
                map[component] = part;
                copy.components.Add(part);
                if (part is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                if (part is Transform transform) transform.children = new List<Transform>();
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform._parent = null;
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        internal static void Destroy(Object obj) { toDestroy.Add(obj); }

        private static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            var parts = go == null ? new List<Component> { (Component)obj } : go.components.ToList();
            if (go != null) foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var behaviour in parts.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(behaviour, "OnDestroy", new object[0]);
            foreach (var part in parts) part.destroyed = true;
            if (go != null)
            {
                go.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static void LoadScene(string name)
        {
            if (inFrame) { nextScene = name; return; }
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Out.WriteLine("error: no scene " + name); return; }
            foreach (var go in Live().Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            Build(build);
        }

        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            // Time advances by the fixed deltaTime each frame, whereas Unity's step follows the
            // real frame duration.
            Time.time += Time.deltaTime;
            var behaviours = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start", new object[0]);
            }
            // Only Start and Update are sent here; this loop has no FixedUpdate or LateUpdate step
            // as Unity's does.
            foreach (var b in behaviours.Where(b => b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)) Call(b, "Update", new object[0]);
            foreach (var timer in timers.Where(t => t.Item1 < Time.frameCount && t.Item2 <= Time.time + 0.0001f).ToList())
            {
                timers.Remove(timer);
                if (ReferenceEquals(timer.Item3, null) || !timer.Item3.destroyed) timer.Item4();
            }
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine)) coroutine.Step();
            inFrame = false;
            foreach (var obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
            if (nextScene != null)
            {
                var name = nextScene;
                nextScene = null;
                LoadScene(name);
            }
        }

        public static void Wait(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
        }

        // Ends every object, timer and saved value: a new run of the game.
        public static void Reset()
        {
            foreach (var go in Live().Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            coroutines.Clear();
            timers.Clear();
            toDestroy.Clear();
            nextScene = null;
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.frameCount = 0;
        }

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                try { Execute(line); }
                catch (Exception e) { Out.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
            }
            PlayerPrefs.Save();
        }

        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            Out.WriteLine("> " + line);
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "click":
                    var button = Named(argument).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
                    if (button == null) Out.WriteLine("error: no button " + argument);
                    else if (!button.interactable) Out.WriteLine("error: " + argument + " is not interactable");
                    else InFrame(button.onClick.Invoke);
                    break;
                case "tap":
                    var target = Named(argument).FirstOrDefault(g => g.components.Any(c => c is IPointerDownHandler || c is IPointerUpHandler));
                    var collider = target == null ? null : target.GetComponent<Collider2D>();
                    if (target == null || (collider != null && !collider.enabled)) { Out.WriteLine("error: nothing to tap named " + argument); break; }
                    var pointer = new PointerEventData { position = target.transform.position };
                    InFrame(() => { foreach (var handler in target.components.OfType<IPointerDownHandler>().ToList()) handler.OnPointerDown(pointer); });
                    Wait(0.1f);
                    InFrame(() => { foreach (var handler in target.components.OfType<IPointerUpHandler>().ToList()) handler.OnPointerUp(pointer); });
                    break;
                case "wait":
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    foreach (var root in Live().Where(g => g.transform.parent == null && g.activeSelf).ToList()) Show(root, "");
                    break;
                case "menu":
                    var items = assets.Concat(Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()))
                        .SelectMany(o => AllMethods(o.GetType()).Where(m => m.GetCustomAttributes<ContextMenuAttribute>().Any(a => a.menuItem == argument)).Select(m => Tuple.Create(o, m))).ToList();
                    if (items.Count == 0) Out.WriteLine("error: no menu item " + argument);
                    foreach (var item in items) Call(item.Item1, item.Item2.Name, new object[0]);
                    break;
                default:
                    Out.WriteLine("error: unknown action " + verb);
                    break;
            }
        }

        // Input is handled within a frame, so a scene it loads comes at the end of that frame.
        private static void InFrame(Action input)
        {
            inFrame = true;
            try { input(); }
            finally { inFrame = false; }
            Frame();
        }

        private static IEnumerable<MethodInfo> AllMethods(Type type)
        {
            for (; type != null; type = type.BaseType)
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return m;
        }

        // NAME, or PARENT/NAME when the name alone is not enough.
        internal static IEnumerable<GameObject> Named(string path)
        {
            var parts = path.Split('/');
            return Live().Where(g => g.activeInHierarchy && Matches(g.transform, parts, parts.Length - 1));
        }

        private static bool Matches(Transform t, string[] parts, int i)
        {
            if (i < 0) return true;
            return t != null && t.gameObject.name == parts[i] && Matches(t.parent, parts, i - 1);
        }

        private static void Show(GameObject go, string indent)
        {
            var line = indent + go.name;
            foreach (var c in go.components)
            {
                if (c is Text text && text.enabled) line += " \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
                if (c is Image image && image.enabled && (image.sprite != null || image.fillAmount < 1))
                    line += " [" + (image.sprite == null ? "none" : image.sprite.name) + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + "]";
                if (c is SpriteRenderer renderer && renderer.sprite != null) line += " [" + renderer.sprite.name + "]";
                if (c is Button button && button.enabled) line += button.interactable ? " (button)" : " (button, off)";
                if (c is Animator animator && animator.trigger != null) line += " <" + animator.trigger + ">";
            }
            Out.WriteLine(line);
            foreach (var child in go.transform.children.Where(t => t.gameObject.activeSelf)) Show(child.gameObject, indent + "  ");
        }
    }
}
