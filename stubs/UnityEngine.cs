// Stand-in for the Unity engine (UnityEngine): Unity cannot run here. It holds only what the game's
// scripts call and what running them needs: objects and components, Unity's lifecycle order,
// coroutines driven by MonoBehaviour.Tick, Instantiate, PlayerPrefs kept in PlayerPrefs.json, and
// JsonUtility on System.Text.Json. Nothing is drawn: there is no renderer, physics, sound or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A new object under parent with the original's component types: plain values, data
        /// and sprites are copied, its own widgets are made fresh.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { active = false };
            copy.transform.SetParent(parent);
            // Unity clones the whole hierarchy and points references inside it at the clones; here
            // no children are copied and public fields holding components or objects are skipped,
            // so for the game's own scripts FillSceneFields gives those fields placeholders
            // instead.
            foreach (var source in original.components.Where(c => !(c is Transform)))
            {
                var target = copy.AddComponent(source.GetType());
                foreach (var field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(source);
                    if (!(value is Component || value is GameObject)) field.SetValue(target, value);
                }
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object here starts with a RectTransform as its first component, where a new
            // GameObject in Unity gets a plain Transform.
            components.Add(new RectTransform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                MonoBehaviour.all.Add(behaviour);
                if (!type.Namespace?.StartsWith("UnityEngine") ?? true) FillSceneFields(component);
                if (activeInHierarchy) MonoBehaviour.Enable(this);
            }
            return component;
        }

        /// <summary>Scene loading: unset public fields of engine and UI types get placeholder objects
        /// named after the field, under this object.</summary>
        void FillSceneFields(Component component)
        {
            // Unity leaves an unassigned reference field null; this stub fills such fields at
            // AddComponent, so they read a placeholder instead.
            foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                if (field.GetValue(component) != null) continue;
                if (type == typeof(Sprite)) field.SetValue(component, new Sprite { name = field.Name });
                else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Object).Assembly)
                {
                    var placeholder = new GameObject(field.Name);
                    placeholder.transform.SetParent(transform);
                    field.SetValue(component, type == typeof(GameObject) ? placeholder
                        : typeof(Transform).IsAssignableFrom(type) ? placeholder.transform : placeholder.AddComponent(type));
                }
            }
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            HierarchyChanged(was);
        }

        internal void HierarchyChanged(bool wasActive)
        {
            if (wasActive == activeInHierarchy) return;
            if (wasActive) MonoBehaviour.Disable(this);
            else MonoBehaviour.Enable(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this object to the end of parent's children, as Unity does.</summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            gameObject.HierarchyChanged(was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        bool awoken, enabledNow, started;
        readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator steps;
            public float wait;
        }

        void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Awake once, then OnEnable, on every behaviour of the newly active objects, parents
        /// first; then Start once on those that have not started.</summary>
        internal static void Enable(GameObject root)
        {
            var woken = new List<MonoBehaviour>();
            Wake(root, woken);
            // Start runs here as soon as the object wakes, whereas Unity defers it until just
            // before the behaviour's first Update.
            foreach (var behaviour in woken.Where(b => b.enabledNow && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }

        static void Wake(GameObject gameObject, List<MonoBehaviour> woken)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!gameObject.activeInHierarchy) return;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
                if (!behaviour.enabledNow && gameObject.activeInHierarchy)
                {
                    behaviour.enabledNow = true;
                    behaviour.Call("OnEnable");
                }
                woken.Add(behaviour);
            }
            var transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++) Wake(transform.GetChild(i).gameObject, woken);
        }

        internal static void Disable(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabledNow).ToList())
            {
                behaviour.enabledNow = false;
                behaviour.StopAllCoroutines();
                behaviour.Call("OnDisable");
            }
            var transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeSelf) Disable(transform.GetChild(i).gameObject);
        }

        /// <summary>Runs the first step at once, as Unity does; an inactive object starts none.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity logs an error when a coroutine is started on an inactive object; here the call
            // just returns, and no Coroutine handle is given back.
            if (!enabledNow) return;
            if (routine.MoveNext()) routines.Add(new Routine { steps = routine, wait = WaitOf(routine) });
        }

        public void StopAllCoroutines() => routines.Clear();

        static float WaitOf(IEnumerator routine) => (routine.Current as WaitForSeconds)?.seconds ?? 0f;

        /// <summary>The frame driver: one frame of the given length runs Update on every enabled
        /// behaviour, then advances their coroutines (null waits a frame, WaitForSeconds its time).</summary>
        public static void Tick(float seconds)
        {
            Time.deltaTime = seconds;
            var enabled = all.Where(b => b.enabledNow).ToList();
            foreach (var behaviour in enabled.Where(b => b.enabledNow)) behaviour.Call("Update");
            foreach (var behaviour in enabled)
                foreach (var routine in behaviour.routines.ToList())
                {
                    if (!behaviour.routines.Contains(routine) || (routine.wait -= seconds) > 0.0001f) continue;
                    if (routine.steps.MoveNext()) routine.wait = WaitOf(routine.steps);
                    else behaviour.routines.Remove(routine);
                }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop, while in Unity it turns false once a non-looping clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        /// <summary>Nothing is drawn here, so no clip runs.</summary>
        public void Play(string animation)
        {
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color cyan => new Color(0, 1, 1);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Max(int a, int b) => Math.Max(a, b);

        /// <summary>Eases from from to to as t goes from 0 to 1, slow at both ends (3t² - 2t³).</summary>
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp(t, 0f, 1f);
            t = t * t * (3f - 2f * t);
            return from + (to - from) * t;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Only an alias in the game's files names it.</summary>
    public static class Random
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Kept in memory; read from PlayerPrefs.json in the working folder on first use and
    /// written there by Save.</summary>
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        const string FilePath = "PlayerPrefs.json";
        static Store store;
        static Store Data => store ??= File.Exists(FilePath) ? JsonUtility.FromJson<Store>(File.ReadAllText(FilePath)) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Data.ints[key] = value;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) => Data.strings[key] = value;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void DeleteAll() => store = new Store();
        public static void Save() => File.WriteAllText(FilePath, JsonUtility.ToJson(Data));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Enums are written as their names and dictionaries are serialized, where Unity's
        /// JsonUtility writes enums as numbers and skips dictionaries.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new JsonStringEnumConverter() },
        };

        public static string ToJson(object value) => JsonSerializer.Serialize(value, value.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
