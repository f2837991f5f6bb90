// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): not Unity, only the members the
// project's scripts call and the little a host needs to drive them. Objects, components, scenes, the frame loop,
// coroutines and input really run; rendering, physics and the editor are not there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // as in Unity, a destroyed object equals null
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unlike Unity, which calls Awake on an active copy during Instantiate, the copy here is
        /// awoken only by the next PlayerLoop.Frame, and AddComponent likewise defers Awake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            return copy;
        }

        // takes effect at the end of the frame
        public static void Destroy(Object obj) => PlayerLoop.destroyQueue.Add(obj);

        /// <summary>
        /// Only a GameObject is torn down: unlike Unity, a component passed here or to Destroy
        /// stays attached, and no OnDisable or OnDestroy is called.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (!(obj is GameObject gameObject) || gameObject.destroyed)
                return;
            (gameObject.transform.parent?.children ?? PlayerLoop.roots).Remove(gameObject.transform);
            foreach (GameObject part in gameObject.Tree())
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
        }

        // the active objects of the scene that hold a T
        public static T[] FindObjectsOfType<T>() where T : Component =>
            PlayerLoop.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        GameObject()
        {
        }

        // a RectTransform among the types takes the place of the Transform, as on UI objects
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            PlayerLoop.roots.Add(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // itself first, then its children depth-first in sibling order; as in Unity, a destroyed object throws
        public T[] GetComponentsInChildren<T>() => destroyed
            ? throw new MissingReferenceException("the GameObject " + name + " is destroyed and still used")
            : Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject { name = name, active = active };
            components.ForEach(c => copy.Attach(c.Copy()));
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>
        /// MemberwiseClone copies each field as it stands, so unlike Unity's Instantiate,
        /// references to objects inside the original are not redirected to the copy, and a copied
        /// MonoBehaviour keeps the original's awoken and started flags.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // runs to the first yield at once
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { owner = this, body = routine });

        public void StopAllCoroutines() => PlayerLoop.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            // Unlike Unity's parent setter, which keeps the world position, this keeps
            // localPosition, so the world position shifts with the new parent.
            set
            {
                (parentTransform?.children ?? PlayerLoop.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? PlayerLoop.roots).Add(this);
            }
        }

        // parents only translate: rotation and scale of a parent are not applied
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            List<Transform> siblings = parentTransform?.children ?? PlayerLoop.roots;
            siblings.Remove(this);
            siblings.Add(this);
        }

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Unity offsets x and y by the pivot, for example minus half the size for a centred pivot;
        /// here they are always 0.
        /// </summary>
        public Rect rect => new Rect(0f, 0f, sizeDelta.x, sizeDelta.y);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name) => this.name = name;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0f;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Canvas : Behaviour
    {
        // layout is the renderer's: nothing to do
        public static void ForceUpdateCanvases()
        {
        }
    }

    public struct SortingLayer
    {
        public string name;

        // set by the host, as the project's settings would
        public static SortingLayer[] layers = new SortingLayer[0];
    }

    public enum KeyCode
    {
        None,
        Return,
        UpArrow,
        DownArrow,
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter,
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware,
    }

    // the host sets the keys held and the keys pressed this frame
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the process only, where Unity saves the values to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        // read by the host, which ends the program
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Cursor
    {
        public static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    // The frame loop that Unity runs: the host calls Frame() once a frame.
    public static class PlayerLoop
    {
        /// <summary>
        /// Each Frame is exactly one step of time with one FixedUpdate, where Unity measures real
        /// time and runs FixedUpdate zero or more times a frame; 50 frames make one second here.
        /// </summary>
        public const float step = 0.02f;
        public static int frameCount;
        public static float time => frameCount * step;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        internal static List<GameObject> Objects() => roots.SelectMany(t => t.gameObject.Tree()).ToList();

        // whether a coroutine of this behaviour is still running
        public static bool Running(MonoBehaviour owner) => routines.Any(r => r.owner == owner);

        public static void Frame()
        {
            // Only enabled behaviours are live, so unlike Unity a disabled script on an active
            // object gets no Awake; LateUpdate is never called here.
            List<MonoBehaviour> live = Objects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            live.ForEach(b => Call(b, "FixedUpdate"));
            live.ForEach(b => Call(b, "Update"));
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (time >= routine.until)
                    Step(routine);
            }
            live.ForEach(b => Call(b, "OnGUI"));
            destroyQueue.ForEach(Object.DestroyImmediate);
            destroyQueue.Clear();
            SceneManager.Switch();
            frameCount++;
        }

        // a script's exception is logged and the loop goes on, as in Unity
        static void Call(MonoBehaviour behaviour, string method)
        {
            if (behaviour == null || !behaviour.gameObject.activeInHierarchy)
                return;
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            // Anything other than WaitForSeconds, such as a nested IEnumerator, counts as a wait
            // of no time, where Unity would wait for a nested coroutine to finish.
            routine.until = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routines.Add(routine);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int active;
        static int? pending;

        // the host's builder makes the objects of a scene, as Unity does from the scene file
        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // switches at the end of the frame
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void Switch()
        {
            if (pending == null)
                return;
            PlayerLoop.roots.ToList().ForEach(t => Object.DestroyImmediate(t.gameObject));
            active = pending.Value;
            pending = null;
            if (builders.TryGetValue(active, out Action build))
                build();
        }
    }
}
