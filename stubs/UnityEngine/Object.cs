// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): an object tree with components, activation, Instantiate and Destroy. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Cloner.Clone(original, null);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object o)
        {
            if (o) EngineLoop.pendingDestroy.Add(o);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool prefab;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineLoop.objects.Add(this);
        }

        /// <summary>Stand-in only: an object tree kept out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Active itself and up to the given ancestor, as children of a prefab count as active there.</summary>
        internal bool ActiveInTree(Transform top) => activeSelfField && !destroyed && (transform == top || transform.parent == null || transform.parent.gameObject.ActiveInTree(top));
        internal bool IsPrefab => transform.root.gameObject.prefab;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && !IsPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            // The name is copied only once, here, so renaming the GameObject later leaves its
            // components' names as they were. In Unity a component's name is always its object's
            // name.
            c.name = name;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            activeSelfField = value;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) tree[i].ActivationChanged(!before[i]);
        }

        internal void ActivationChanged(bool nowActive)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (nowActive)
                {
                    if (EngineLoop.loadingScene) continue;
                    EngineLoop.Wake(b);
                    if (b.enabled) EngineLoop.Call(b, "OnEnable");
                }
                else
                {
                    b.StopAllCoroutines();
                    if (b.awoken && b.enabled) EngineLoop.Call(b, "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform rect)
            {
                rect.TakeOver(transform);
                return rect;
            }
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy && !EngineLoop.loadingScene)
            {
                EngineLoop.Wake(b);
                if (b.enabled) EngineLoop.Call(b, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree().Where(t => includeInactive || t.gameObject.ActiveInTree(transform))
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour b && gameObject != null && gameObject.activeInHierarchy && !EngineLoop.loadingScene)
                {
                    EngineLoop.Wake(b);
                    EngineLoop.Call(b, value ? "OnEnable" : "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            // On an inactive object the routine is neither run nor reported, whereas Unity also
            // logs an error.
            if (!gameObject.activeInHierarchy) return c;
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() => coroutines.Clear();
    }

    /// <summary>Copies an object tree as Instantiate does and points references inside the tree at the copy.</summary>
    static class Cloner
    {
        public static T Clone<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects and Components can be copied, and any other Object fails this cast,
            // unlike Unity, which can Instantiate any Object, such as a material.
            GameObject rootSource = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(rootSource, map);
            if (parent != null) root.transform.SetParent(parent, false);
            else { root.transform.position = rootSource.transform.position; root.transform.rotation = rootSource.transform.rotation; }
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component source && !(source is Transform)) CopyFields(source, pair.Value, map);
            foreach (Transform t in root.transform.Tree())
                if (t.gameObject.activeInHierarchy) t.gameObject.ActivationChanged(true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfField = source.activeSelfField;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    Transform target = t is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform;
                    target.CopyFrom(t);
                    map[t] = target;
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(componentCopy);
                map[c] = componentCopy;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    // Private fields without [SerializeField] are skipped, and the walk stops at
                    // Component, so a Behaviour's enabled state is not copied and the copy starts
                    // enabled; Unity keeps it. Public fields marked [NonSerialized] are still
                    // copied here, while Unity leaves them out.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(target, Map(f.GetValue(source), map));
                }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case string _: return value;
                case Array a:
                    Array arrayCopy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arrayCopy.SetValue(Map(a.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(Map(item, map));
                    return listCopy;
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t))
            {
                object objectCopy = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(objectCopy, Map(f.GetValue(value), map));
                return objectCopy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
}
