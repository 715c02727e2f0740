// Stand-in for Unity's object model (UnityEngine): Object, Component, Behaviour, MonoBehaviour,
// GameObject. Lifecycle messages are found by name through reflection, as Unity does; what the scene
// would have held is made as a blank placeholder on first lookup (see Transform.Find, GetComponent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a component type the code adds and removes itself: GetComponent makes no placeholder of it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class AddedAtRunTimeAttribute : Attribute { }

    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return Alive(a) == Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && !Alive(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns the bare name, where Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go != null) return go.Clone();
            Component c = original as Component;
            // Returns the copy's first component of that type. With two components of the same
            // type it may not be the counterpart of c, as Unity's result is.
            if (c != null) return c.gameObject.Clone().GetComponent(c.GetType());
            // Any other Object comes back as the same instance, where Unity's Instantiate makes a
            // copy of it.
            return original;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static void Destroy(Object o) { if (Alive(o)) Engine.destroyQueue.Add(o); }
        public static void Destroy(Object o, float t) { Engine.Delay(t, () => Destroy(o)); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the root of the hierarchy, so calling it on a child keeps the whole tree alive
            // across loads. Unity acts only on a root object and warns for a child.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
        public void SendMessage(string method) { owner.SendMessage(method); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && owner.activeInHierarchy && mb.awoken) Engine.Enable(mb, value);
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal MonoBehaviour owner;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal MethodInfo Find(string method)
        {
            string key = GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a message method by name, as Unity does; a yielding Start runs as a coroutine.</summary>
        internal bool Invoke(string method, params object[] args)
        {
            MethodInfo m = Find(method);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = ps.Length == 0 ? null : new object[] { args.Length > 0 ? Engine.Convert(args[0], ps[0].ParameterType) : null };
            object result;
            try { result = m.Invoke(this, call); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException, GetType().Name + "." + method); return true; }
            if (result is IEnumerator) StartCoroutine((IEnumerator)result);
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
            coroutines.Remove(routine);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy, isAsset, active = true;
        public int layer;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            if (!asset) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag that is not defined in the tag
        /// manager is set.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.Activation(this, !before);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (type.IsAbstract || type.IsInterface || type.IsDefined(typeof(AddedAtRunTimeAttribute), true)) return null;
            // A missing type that is not abstract, not an interface and not marked AddedAtRunTime
            // is added (and woken if the object is active), so this gives no null for it. Unity
            // returns null for a missing component.
            return AddComponent(type);
        }
        public T GetComponentInChildren<T>()
        {
            // Components on this object are returned even when it is inactive. Unity's
            // GetComponentInChildren returns only components on active objects.
            foreach (Component c in components) if (c is T) return (T)(object)c;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Create(type);
            c.owner = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) Engine.Awake(mb);
            return c;
        }

        /// <summary>A new component as Unity's serializer gives it: public strings, lists, arrays and serializable classes are never null.</summary>
        static Component Create(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null || f.IsInitOnly) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            return c;
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= mb.Invoke(method, value);
            if (!received) Debug.Log("SendMessage " + method + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just finds nothing here, where Unity throws.
            return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        /// <summary>Copies this object and its children with their components, as Instantiate does.</summary>
        internal GameObject Clone()
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(map, null, name + "(Clone)");
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized) continue;
                        object v = f.GetValue(from);
                        Type ft = f.FieldType;
                        if (v is System.Collections.IList && (ft.IsArray || ft.IsGenericType))
                        {
                            System.Collections.IList list = (System.Collections.IList)v, copyList;
                            copyList = ft.IsArray ? Array.CreateInstance(ft.GetElementType(), list.Count) : (System.Collections.IList)Activator.CreateInstance(ft);
                            for (int i = 0; i < list.Count; i++)
                            {
                                object e = list[i], m;
                                if (e != null && map.TryGetValue(e, out m)) e = m;
                                if (ft.IsArray) copyList[i] = e; else copyList.Add(e);
                            }
                            v = copyList;
                        }
                        else if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
                        object mapped;
                        if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
                        f.SetValue(pair.Value, v);
                    }
            }
            copy.dontDestroy = false;
            Engine.Activation(copy, true);
            return copy;
        }
        GameObject CopyTree(Dictionary<object, object> map, Transform parent, string copyName)
        {
            GameObject copy = new GameObject(copyName) { layer = layer, objectTag = objectTag, active = active };
            map[this] = copy;
            copy.transform.CopyPose(transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in components.Skip(1))
            {
                Component n = Create(c.GetType());
                n.owner = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in transform) child.gameObject.CopyTree(map, copy.transform, child.name);
            map[transform] = copy.transform;
            return copy;
        }
    }
}
