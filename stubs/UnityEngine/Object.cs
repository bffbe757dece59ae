// Stand-in for UnityEngine's objects, GameObjects, components and transforms. No renderer or physics:
// components keep their values. Positions and rotations add up along the parent chain (no scale),
// and a rotation is kept as Euler angles. The scene and the lifecycle are run by EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name;

        public virtual string name { get => m_name; set => m_name = value; }

        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.m_destroyed, yNull = y is null || y.m_destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !(o is null) && !o.m_destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied. A component passed as original fails this cast,
            // whereas Unity copies that component's GameObject and returns the matching component.
            var source = (GameObject)(Object)original;
            GameObject copy = GameObject.CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component comp) comp.RemapReferences(map);
            copy.EnterScene();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj);

        /// <summary>
        /// A component as target fails this cast, where Unity uses its GameObject. For a child,
        /// this marks the root, where Unity only logs a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.m_keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Active objects of the scene, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_keepOnLoad;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new Transform());
            if (inScene) EnterScene();
        }

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy =>
            m_inScene && !m_destroyed && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                // A UI object swaps its Transform for a RectTransform, keeping its place in the tree.
                var rect = new RectTransform();
                rect.CopyPlace(transform);
                m_components.Remove(transform);
                Attach(rect);
                return rect;
            }
            var comp = (Component)Activator.CreateInstance(type);
            Attach(comp);
            EngineHost.Refresh(this);
            return comp;
        }

        void Attach(Component comp)
        {
            comp.gameObject = this;
            if (comp is Transform t) { transform = t; m_components.Insert(0, t); }
            else m_components.Add(comp);
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();

        /// <summary>This object or an active child, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            // Only this object's activeSelf is tested, so it is searched even under an inactive
            // parent. Unity returns a component only from an active GameObject.
            if (!m_activeSelf) return default;
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag just gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal void EnterScene()
        {
            foreach (GameObject g in Tree()) g.m_inScene = true;
            if (transform.parent == null) EngineHost.s_roots.Add(this);
            EngineHost.Refresh(this);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.m_children.ToArray())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, m_activeSelf = source.m_activeSelf };
            go.m_components.Clear();
            map[source] = go;
            foreach (Component comp in source.m_components)
            {
                Component copy = comp.CloneComponent();
                go.Attach(copy);
                map[comp] = copy;
            }
            foreach (Transform child in source.transform.m_children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneComponent()
        {
            // MemberwiseClone copies every field, private and unserialized ones too. Unity's
            // Instantiate copies only serialized fields and leaves the rest at their initial
            // values.
            var copy = (Component)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        /// <summary>Fields that point into the copied tree point at the copies, as Instantiate does in Unity.</summary>
        internal void RemapReferences(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(this);
                    // Arrays, and lists declared in UnityEngine types, stay shared with the
                    // original, and a copied list keeps its items unmapped. Unity copies them and
                    // remaps references into the clone.
                    if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
                    else if (value is System.Collections.IList list && !f.FieldType.IsArray && t.Namespace != "UnityEngine")
                        f.SetValue(this, Activator.CreateInstance(f.FieldType, list));
                }
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken, m_enableState, m_started;

        public bool enabled
        {
            get => m_enabled;
            set { m_enabled = value; EngineHost.Refresh(gameObject); }
        }

        public bool isActiveAndEnabled => m_enabled && gameObject.activeInHierarchy;

        internal override Component CloneComponent()
        {
            var copy = (Behaviour)base.CloneComponent();
            copy.m_awoken = copy.m_enableState = copy.m_started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((System.Collections.IEnumerator)EngineHost.FindMessage(GetType(), methodName).Invoke(this, null));

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => m_parent;
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : Quaternion.Euler(m_parent.rotation.m_euler + localRotation.m_euler);
            set => localRotation = m_parent == null ? value : Quaternion.Euler(value.m_euler - m_parent.rotation.m_euler);
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles => localRotation.eulerAngles;

        /// <summary>
        /// Adds to the stored Euler angles. Unity instead composes the turn with the current
        /// rotation as quaternions, which gives other angles once more than one axis is involved.
        /// </summary>
        public void Rotate(Vector3 eulers) => localRotation = Quaternion.Euler(localRotation.m_euler + eulers);
        /// <summary>
        /// Unity normalizes the axis and turns about it. Here, axis times angle is taken as Euler
        /// angles, so (1, 1, 0) with 90 adds (90, 90, 0).
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.m_children.Remove(this);
            else EngineHost.s_roots.Remove(gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            else if (gameObject.m_inScene) EngineHost.s_roots.Add(gameObject);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (p != null && p.gameObject.m_inScene && !gameObject.m_inScene) gameObject.EnterScene();
            else EngineHost.Refresh(gameObject);
        }

        /// <summary>A child by name, or a path of names such as "Bg/btnClose".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.m_children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        internal void CopyPlace(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            m_parent = other.m_parent;
            m_children = other.m_children;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(other)] = this;
            foreach (Transform child in m_children) child.m_parent = this;
        }

        internal override Component CloneComponent()
        {
            var copy = (Transform)base.CloneComponent();
            copy.m_parent = null;
            copy.m_children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}
