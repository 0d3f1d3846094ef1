// A plain stand-in for the Unity engine, not the engine itself: objects, components and the
// transform hierarchy (positions only; a parent's rotation and scale do not carry to its children).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        internal virtual bool Dead => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject obj = target as GameObject ?? ((Component)target).gameObject;
            obj.transform.Root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>Copies the object with its children and components; a copied component's fields
        /// that pointed at parts of the original point at the copy's parts.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component comp in map.Values.OfType<Component>())
                for (Type t = comp.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(comp) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(comp, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer, activeSelfField = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component comp in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones included, and leaves list and
                // array fields shared with the original. Unity's Instantiate copies only
                // serialized fields and gives the copy its own lists and arrays.
                Component clone = comp.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mono) mono.awoken = mono.started = false;
                copy.components.Add(clone);
                map[comp] = clone;
            }
            foreach (Transform child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, keep, activeSelfField = true;
        internal int scene;
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            scene = SceneManagement.SceneManager.Current;
            transform = Add<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal override bool Dead => destroyed;

        public void SetActive(bool value)
        {
            activeSelfField = value;
            // Only a first Awake is sent here; Unity also sends OnEnable or OnDisable.
            if (activeInHierarchy) Engine.Wake(this);
            else Engine.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component
        {
            T comp = Add<T>();
            if (activeInHierarchy) Engine.Wake(this);
            return comp;
        }

        T Add<T>() where T : Component
        {
            var comp = (T)Activator.CreateInstance(typeof(T), true);
            comp.gameObject = this;
            components.Add(comp);
            return comp;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This also searches the object itself and its children when they are inactive; Unity's
        /// GetComponentInChildren without includeInactive returns only components on active
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// This matches the whole name, even one that contains a slash, whereas Unity's
        /// GameObject.Find reads a slash as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Transform parent => parentField;
        internal Transform Root => parentField is null ? this : parentField.Root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z);
            set => localEulerAngles = value.eulerAngles;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentField?.children.Remove(this);
            parentField = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }
}
