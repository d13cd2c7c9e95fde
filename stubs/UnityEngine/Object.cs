// Engine stand-in (not Unity): scene objects, components, their life (Awake, Start, Update, OnGUI)
// and coroutines, as the game's scripts use them.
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
        internal bool destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null || lhs.destroyed;
            bool rhsNull = (object)rhs == null || rhs.destroyed;
            return lhsNull || rhsNull ? lhsNull && rhsNull : ReferenceEquals(lhs, rhs);
        }

        public static bool operator !=(Object lhs, Object rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // This stub returns the bare name, unlike Unity, which appends the type in brackets,
            // for example "Cube (UnityEngine.GameObject)".
            return name;
        }

        /// <summary>
        /// Destruction happens at once in this stub, unlike Unity, which delays it until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component component && !(obj is Transform) && component.gameObject != null)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.persistent = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.scene.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.SelectMany(go => go.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// A fresh copy of a GameObject and its children, with its own components, materials and
        /// listeners; references inside the copy point at the copy. Awake runs on the new scripts.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            // Only GameObjects can be copied here, since any other object fails this cast, unlike
            // Unity, whose Instantiate also accepts a component and copies its whole GameObject.
            GameObject copy = Clone((GameObject)original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                            field.SetValue(component, mapped);
                        else if (value is Material material)
                            field.SetValue(component, new Material(material));
                        else if (value is Events.UnityEventBase)
                            field.SetValue(component, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
            {
                behaviour.SendMessage("Awake");
            }
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            bool ui = original.transform is RectTransform;
            var copy = new GameObject(original.name, ui ? new[] { typeof(RectTransform) } : new Type[0]);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            if (ui)
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            copy.transform.parent = parent;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        // The loaded scene: every live object, in the order it was created.
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        private readonly Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(m_Transform);
            scene.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        /// <summary>
        /// The first live object in the scene with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The whole string is matched against names here, so "A/B" is not read as a path,
            // unlike Unity's Find.
            return scene.FirstOrDefault(go => go.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(UI.Graphic).IsAssignableFrom(type) && GetComponent<CanvasRenderer>() == null)
                AddComponent(typeof(CanvasRenderer));
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                // Unity's serializer gives a script's public lists and arrays an empty value.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (field.GetValue(behaviour) != null)
                        continue;
                    if (field.FieldType.IsArray)
                        field.SetValue(behaviour, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                    else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        field.SetValue(behaviour, Activator.CreateInstance(field.FieldType));
                }
                behaviour.SendMessage("Awake");
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                MonoBehaviour.all.Add(behaviour);
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            transform.parent = null;
            scene.Remove(this);
            components.ForEach(c => c.destroyed = true);
            destroyed = true;
        }

        /// <summary>
        /// Takes the object and its children out of the scene, as a prefab asset is (host use).
        /// </summary>
        internal void RemoveFromScene()
        {
            scene.Remove(this);
            MonoBehaviour.all.RemoveAll(b => b.gameObject == this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.RemoveFromScene();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // This stub ignores the parent's scale and rotation: a child at local x 10 under a
            // parent at 100 with scale 2 is at 110 here, where Unity gives 120.
            get { return (object)m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = (object)m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            // The setter keeps localPosition, so the world position moves with the new parent,
            // unlike Unity's parent setter, which keeps the world position.
            set
            {
                m_Parent?.children.Remove(this);
                m_Parent = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class MonoBehaviour : Component
    {
        // Every script in the scene, in the order it was added.
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        /// <summary>
        /// Starts the IEnumerator method of that name; it runs at once to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Coroutine.Start(this, (IEnumerator)Method(methodName).Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.running.Where(c => c.owner == this && c.name == methodName).ToList().ForEach(c => c.done = true);
        }

        /// <summary>
        /// Calls the script's own method of that name, if it has one. As in Unity, an exception is
        /// logged and the game goes on.
        /// </summary>
        internal void SendMessage(string methodName)
        {
            try
            {
                Method(methodName)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        private MethodInfo Method(string methodName)
        {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo method))
            {
                for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(GetType(), methodName)] = method;
            }
            return method;
        }
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal string name;
        internal bool done;
        private IEnumerator routine;
        private double wakeTime;
        private int wakeFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// Resumes every coroutine whose wait is over (scaled time: a time scale of 0 holds them).
        /// </summary>
        internal static void Advance()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (!coroutine.done && coroutine.owner != null && Time.frameCount >= coroutine.wakeFrame && Time.elapsed + 1e-6 >= coroutine.wakeTime)
                    coroutine.Step();
            }
            running.RemoveAll(c => c.done || c.owner == null);
        }

        private void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Console.Error.WriteLine(e);
            }
            wakeFrame = Time.frameCount + 1;
            // In this stub any yielded value other than WaitForSeconds, a nested Coroutine
            // included, resumes on the next frame, unlike Unity, which waits for that coroutine to
            // finish.
            wakeTime = Time.elapsed + (done ? 0 : (routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
