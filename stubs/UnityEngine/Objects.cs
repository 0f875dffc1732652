// Stand-in for the Unity engine's object model (UnityEngine: Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform): hierarchy, components, activation, cloning and
// destruction as the game's scripts use them. The player loop that drives them is in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Cloner.Clone(original);
            Transform t = clone is GameObject ? ((GameObject)(Object)clone).transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Loop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (obj) Loop.DestroyNow(obj); }
        /// <summary>
        /// Marks the root of the object's tree as kept, so a child or a component on a child keeps
        /// its whole hierarchy here. Unity only honours DontDestroyOnLoad on root objects and warns
        /// otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is GameObject ? (GameObject)target : ((Component)target).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>Copies the fields of this object into a new one; used by Instantiate.</summary>
        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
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
                if (awoken && owner.activeInHierarchy) Loop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Loop.StartCoroutine(this, routine);
        }
        public void Invoke(string methodName, float time) { Loop.Schedule(time, () => { if (this) Loop.Send(this, methodName); }); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        /// <summary>A prefab: it and its tree stay out of the scene and only serve Instantiate.</summary>
        internal bool isAsset;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { owner = this, awoken = true });
            Loop.allObjects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.owner.activeSelfFlag) return false;
                return true;
            }
        }
        internal bool inScene { get { return !destroyed && !transform.root.owner.isAsset; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Loop.Activate(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (!c.destroyed && c is T) return c as T;
            return null;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) list.Add(c as T);
            return list.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            Loop.ActivationChanged(this, wasActive);
        }

        /// <summary>An active object by name, or by a path of names from a root.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Loop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string[] parts = name.TrimStart('/').Split('/');
                    if (go.transform.parent == null && go.name == parts[0])
                    {
                        Transform t = parts.Length > 1 ? go.transform.Find(string.Join("/", parts, 1, parts.Length - 1)) : go.transform;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        /// <summary>
        /// Tags here are plain strings with no list of defined ones, so a tag that no object uses
        /// gives null. Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Loop.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = owner.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Loop.ActivationChanged(owner, wasActive);
        }

        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        /// <summary>A child by name, or by a path of names; inactive children count.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (!c.owner.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 position
        {
            // The parents' rotation and position are applied but no scale, since this Transform
            // has none. In Unity a parent's scale also stretches the local offset.
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

        /// <summary>Turns in the object's own space.</summary>
        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }

    /// <summary>Instantiate: a whole tree is copied, and references into it are pointed at the copies.</summary>
    static class Cloner
    {
        public static Object Clone(Object original)
        {
            GameObject rootGo = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject rootClone = CopyTree(rootGo.transform, null, map);
            foreach (Object clone in new List<Object>(map.Values))
                if (clone is Component) FixFields(clone, map);
            Loop.Instantiated(rootClone);
            return map[original];
        }

        static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject src = t.gameObject;
            GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            Transform nt = go.transform;
            if (parent != null) { nt.SetParent(parent, false); }
            nt.localPosition = t.localPosition;
            nt.localRotation = t.localRotation;
            map[t] = nt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // The memberwise copy takes every field, private and unserialized ones included,
                // and nested objects stay shared unless FixFields replaces them. Unity's
                // Instantiate copies only serialized fields.
                Component copy = (Component)c.ShallowCopy();
                copy.owner = go;
                copy.awoken = false;
                if (copy is MonoBehaviour) ((MonoBehaviour)copy).started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in t.children) CopyTree(child, nt, map);
            return go;
        }

        static void FixFields(Object clone, Dictionary<Object, Object> map)
        {
            for (Type type = clone.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(clone);
                    if (value is Object)
                    {
                        Object mapped;
                        if (map.TryGetValue((Object)value, out mapped)) f.SetValue(clone, mapped);
                    }
                    else if (value is Array)
                    {
                        Array copy = (Array)((Array)value).Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            Object item = copy.GetValue(i) as Object, mapped;
                            if (!ReferenceEquals(item, null) && map.TryGetValue(item, out mapped)) copy.SetValue(mapped, i);
                        }
                        f.SetValue(clone, copy);
                    }
                    else if (value is IList && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in (IList)value)
                        {
                            Object mapped;
                            copy.Add(item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item);
                        }
                        f.SetValue(clone, copy);
                    }
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
