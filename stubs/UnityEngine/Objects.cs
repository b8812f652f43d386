// Stand-in for the Unity engine (not Unity's code): objects, components and behaviours with Unity's meaning, run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's truth test: false for null and for a destroyed object.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o)
        {
            if (o) EngineHost.toDestroy.Add(o);
        }

        /// <summary>
        /// Only a GameObject can be the original here, because Spawn casts it and a Component
        /// throws InvalidCastException; Unity also accepts a component, clones its whole GameObject
        /// and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Spawn(original, null);

        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Spawn(original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Spawn(original, t =>
        {
            t.position = position;
            t.rotation = rotation;
        });

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are found here, so asking for typeof(GameObject) gives an empty
            // array; Unity returns the active GameObjects for that type.
            Component[] found = EngineHost.SceneObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // A copy of the object, its components (field values copied) and its children; references inside the copy point into it.
        static GameObject Spawn(Object original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            place?.Invoke(copy.transform);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            copy.Activated();
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = original.name, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            if (parent) copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => c is not Transform))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and a list field ends up shared between original and copy; Unity clones by
                // serialization, which gives non-serialized fields their defaults and new
                // serialized lists.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject()
        {
            name = "New Game Object";
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Activated();
            // Deactivation only stops the tree's coroutines here; unlike Unity, no OnDisable is
            // sent.
            if (was && !activeInHierarchy) EngineHost.coroutines.RemoveAll(r => Tree().Contains(r.owner.gameObject));
        }

        // Awake (once) and OnEnable for the behaviours that have just become active.
        internal void Activated()
        {
            foreach (MonoBehaviour b in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) Enable(b);
        }

        static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                EngineHost.Message(b, "Awake");
            }
            EngineHost.Message(b, "OnEnable");
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Enable(b);
            return c;
        }

        Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        // Self first, then the active children.
        internal IEnumerable<GameObject> ActiveTree() => new[] { this }.Concat(transform.children.Where(c => c.gameObject.active).SelectMany(c => c.gameObject.ActiveTree()));

        public T GetComponentInChildren<T>() => ActiveTree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();

        public Component[] GetComponentsInChildren(Type type) => ActiveTree().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        // An active object by name, or by a path "Parent/Child".
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return EngineHost.SceneObjects().FirstOrDefault(g =>
            {
                Transform t = g.transform;
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                {
                    if (t == null || t.gameObject.name != names[i]) return false;
                }
                return true;
            });
        }

        public void SendMessage(string methodName) => Send(methodName, new object[0]);

        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) received |= EngineHost.Message(b, methodName, args);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it sends neither OnEnable nor OnDisable; in Unity
        /// enabled is a property whose change sends those messages.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            // The coroutine starts even when the GameObject is inactive; Unity logs an error in
            // that case and does not start it.
            if (EngineHost.Step(c)) EngineHost.coroutines.Add(c);
            return c;
        }

        /// <summary>
        /// A method name that does not exist makes Method return null, so Invoke throws
        /// NullReferenceException here; Unity logs an error that the coroutine could not be
        /// started.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineHost.Method(GetType(), methodName, 0).Invoke(this, null));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        internal double until;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
