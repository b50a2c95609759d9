// Stand-in for the Unity engine (not Unity's code): scene objects, components and the frame loop,
// with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with its children and the public fields of its components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only public fields are copied, where Unity copies every serialized field, private
            // [SerializeField] ones included; the original must be a GameObject here, while Unity
            // can also clone from a component.
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    if (value is Events.UnityEventBase unityEvent) value = unityEvent.Copy();
                    else if (value is Object target && map.ContainsKey(target)) value = map[target];
                    field.SetValue(pair.Value, value);
                }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(copy.activeSelf);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray(), false);
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            map[original] = copy;
            for (int i = 0; i < original.components.Count; i++)
                map[original.components[i]] = copy.components[i];
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only whole GameObjects can be destroyed here: a component passed in fails the cast,
            // while Unity removes just that component.
            EngineLoop.doomed.Add((GameObject)obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            var gameObject = (GameObject)obj;
            // No OnDestroy is sent to the removed scripts, unlike Unity.
            gameObject.transform.SetParent(null);
            EngineLoop.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(type.IsInstanceOfType).ToArray<Object>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; }
        public bool activeSelf { get; internal set; }
        internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components) : this(name, components, true) { }

        internal GameObject(string name, Type[] components, bool activate)
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            transform = (Transform)Attach(components.FirstOrDefault(t => t.IsSubclassOf(typeof(Transform))) ?? typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Attach(type);
            if (activate)
                SetActive(true);
        }

        Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            return component;
        }

        /// <summary>Activating an object wakes every component in its active hierarchy.</summary>
        public void SetActive(bool value)
        {
            // Activation sends Awake only: the stub has no OnEnable or OnDisable, and deactivating
            // an object leaves its coroutines running, where Unity stops them.
            activeSelf = value;
            if (activeInHierarchy)
                EngineLoop.Wake(this);
        }

        public Component AddComponent(Type componentType)
        {
            var component = Attach(componentType);
            if (activeInHierarchy)
                EngineLoop.Wake(this);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            EngineLoop.Send(this, methodName, value, true);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Matches names only; Unity's GameObject.Find also accepts a slash-separated hierarchy
            // path.
            return EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            owner.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            EngineLoop.Run(this, methodName, (IEnumerator)EngineLoop.Call(this, methodName, value));
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.Run(this, null, Later(methodName, time));
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.Call(this, methodName, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name)
        {
            // Direct children only; Unity's Transform.Find also follows slash-separated paths.
            return children.FirstOrDefault(c => c.name == name);
        }

        public void SetSiblingIndex(int index)
        {
            // A root object has no parent here, so this throws for it, while Unity orders root
            // objects within their scene.
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;

        /// <summary>
        /// Width comes from sizeDelta alone; in Unity that holds only when the anchors coincide.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x };
    }

    /// <summary>
    /// The stand-in's own player loop: each Frame runs a pending scene load, Start, due coroutines
    /// and Invokes, LateUpdate, then the end-of-frame destroys.
    /// </summary>
    public static class EngineLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public int frame;
            public float at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int sceneToLoad = -1;
        static int frameCount;

        /// <summary>Forgets every object and pending call, as a new start of the program.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            sceneToLoad = -1;
            frameCount = 0;
            Time.time = 0;
            SceneManagement.SceneManager.active = 0;
            PlayerPrefs.values = null;
        }

        public static void Frame(float seconds = 0)
        {
            // No Update is ever sent; Unity calls it every frame before LateUpdate.
            frameCount++;
            Time.time += seconds;
            if (sceneToLoad >= 0)
                LoadScene();
            foreach (var behaviour in Live())
                if (!behaviour.started && !behaviour.owner.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            routines.RemoveAll(r => r.owner.owner.destroyed);
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.frame < frameCount && routine.at <= Time.time)
                    Step(routine);
            foreach (var behaviour in Live())
                if (!behaviour.owner.destroyed)
                    Call(behaviour, "LateUpdate", null);
            foreach (var gameObject in doomed.ToList())
                Object.DestroyImmediate(gameObject);
            doomed.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void LoadScene()
        {
            SceneManagement.SceneManager.active = sceneToLoad;
            // The load destroys the old roots but builds nothing for the new scene.
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Object.DestroyImmediate(root);
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy).ToList())
                Send(gameObject, "OnLevelWasLoaded", sceneToLoad, false);
            sceneToLoad = -1;
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Step(new Routine { owner = owner, name = name, steps = steps });
        }

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.steps.MoveNext())
                return;
            routine.frame = frameCount;
            routine.at = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }

        internal static void Wake(GameObject gameObject)
        {
            foreach (var component in gameObject.components.ToList())
                if (!component.awoken && !gameObject.destroyed)
                {
                    component.awoken = true;
                    Call(component, "Awake", null);
                }
            foreach (Transform child in gameObject.transform)
                if (child.gameObject.activeInHierarchy)
                    Wake(child.gameObject);
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
                Remove(child.gameObject);
        }

        /// <summary>Finds a method by name on the type or its bases, private ones included.</summary>
        static MethodInfo Method(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method != null)
                    return method;
            }
            return null;
        }

        internal static object Call(Component target, string name, object value)
        {
            var method = Method(target.GetType(), name);
            var args = method?.GetParameters().Length == 1 ? new[] { value } : null;
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Send(GameObject gameObject, string name, object value, bool requireReceiver)
        {
            var receivers = gameObject.components.OfType<MonoBehaviour>().Where(b => Method(b.GetType(), name) != null).ToList();
            foreach (var receiver in receivers)
                Call(receiver, name, value);
            if (receivers.Count == 0 && requireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
