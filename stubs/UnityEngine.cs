// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour,
// Transform and RectTransform, with Unity's lifecycle (Awake, OnEnable, Start, Update, LateUpdate)
// and Instantiate. EngineHost is the host's (example/ and tests) handle on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>Clones a GameObject with its children and components.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            return EngineHost.Clone(original);
        }

        /// <summary>A component clones its whole GameObject and gives the clone's matching component.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
            {
                return (T)(object)EngineHost.Clone(go);
            }
            if (original is Component component)
            {
                GameObject clone = EngineHost.Clone(component.gameObject, out Dictionary<object, object> map);
                return (T)map[component];
            }
            return (T)original.MemberwiseClone();
        }

        /// <summary>
        /// The text is only the object's name, whereas Unity's ToString adds the type in
        /// parentheses, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        private readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform; so GetComponent<RectTransform>() finds one on any object in this stub.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            EngineHost.Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component component)
        {
            component.Owner = this;
            Components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Awake and OnEnable run at once when the object is active in the hierarchy, else at its activation.</summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                EngineHost.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Only activation is handled: turning an object off calls no OnDisable in this stub, while
        /// Unity sends OnDisable to the enabled behaviours of objects that leave the active
        /// hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            ActiveSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject Owner;

        public GameObject gameObject { get { return Owner; } }

        public Transform transform { get { return Owner == null ? null : Owner.transform; } }

        public override string name
        {
            get { return Owner == null ? base.name : Owner.name; }
            set { if (Owner == null) { base.name = value; } else { Owner.name = value; } }
        }

        public T GetComponent<T>()
        {
            return Owner == null ? default(T) : Owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it sends neither OnEnable nor OnDisable, as setting
        /// Unity's enabled property does; the frame loop and Wake only read it.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
    }

    public class Transform : Component
    {
        private Transform m_Parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// The rotation is stored as given and is neither composed with the parent's nor applied to
        /// children, unlike Unity, where rotation is the world rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        /// <summary>World position: the parent's position plus the local offset.</summary>
        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, which transforms the local
            // position through them: with a parent at (10, 0, 0) scaled by 2, a localPosition of
            // (1, 0, 0) gives (11, 0, 0) here and (12, 0, 0) in Unity.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            m_Parent?.Children.Remove(this);
            m_Parent = newParent;
            newParent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            if (!wasActive && gameObject.activeInHierarchy && !EngineHost.Cloning)
            {
                EngineHost.Activate(gameObject);
            }
        }

        public int GetSiblingIndex()
        {
            return m_Parent == null ? EngineHost.RootList().IndexOf(gameObject) : m_Parent.Children.IndexOf(this);
        }

        public void SetAsLastSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.Children.Remove(this);
                m_Parent.Children.Add(this);
            }
            else
            {
                EngineHost.Objects.Remove(gameObject);
                EngineHost.Objects.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects, the frame loop and Instantiate's cloning.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Cloning;
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Seconds that Time advances each frame.</summary>
        public static float FrameStep = 0.05f;

        /// <summary>The objects without a parent, in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return RootList(); } }

        internal static List<GameObject> RootList()
        {
            return Objects.Where(o => o.transform.parent == null).ToList();
        }

        /// <summary>Forgets every object and resets time, input and the quit request.</summary>
        public static void Reset()
        {
            Objects.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.ResetAll();
            Camera.Main = null;
            EventSystems.EventSystem.Current = null;
            Application.IsQuitRequested = false;
        }

        /// <summary>One frame: Start where due, then Update and LateUpdate of enabled behaviours on active objects.</summary>
        public static void RunFrame()
        {
            Time.deltaTime = FrameStep;
            Time.time += FrameStep;
            Input.BeginFrame();
            List<MonoBehaviour> live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.Started && IsRunning(behaviour))
                {
                    behaviour.Started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "LateUpdate");
                }
            }
            Input.EndFrame();
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject != null && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Awake once, then OnEnable, for a behaviour whose object is active in the hierarchy.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Wakes an object that has just become active in the hierarchy, and its active children.</summary>
        internal static void Activate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList())
            {
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }
                Wake(behaviour);
            }
            foreach (Transform child in gameObject.transform.Children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>Calls the message on the most derived type that declares it, and on no other.</summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a message is logged and the frame goes on.
                Debug.LogException(e.InnerException);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            return Clone(original, out Dictionary<object, object> map);
        }

        /// <summary>
        /// Copies the hierarchy, then each component's serialized fields (public or [SerializeField]);
        /// a reference into the original hierarchy is pointed at its counterpart in the clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>();
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            Cloning = true;
            GameObject clone;
            try
            {
                clone = CloneTree(original, map, pairs);
            }
            finally
            {
                Cloning = false;
            }
            foreach ((Component source, Component target) in pairs)
            {
                CopyFields(source, target, map);
            }
            if (clone.activeInHierarchy)
            {
                Activate(clone);
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            // The clone keeps the source's name, while Unity's Instantiate appends "(Clone)" to
            // it.
            GameObject clone = new GameObject(source.name);
            clone.ActiveSelf = source.ActiveSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            pairs.Add((source.transform, clone.transform));
            foreach (Component component in source.Components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                clone.Attach(copy);
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (Transform child in source.transform.Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        continue;
                    }
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object counterpart))
            {
                return counterpart;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Other values, including instances of plain serializable classes, are shared by
            // reference between original and clone, and a copied list holds the same instances,
            // whereas Unity's serializer copies such values so that the clone gets its own.
            return value;
        }
    }
}
