// Stand-in for Unity's GameObject, Transform and RectTransform (Unity is not available here): a plain hierarchy, no layout or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Comps = new List<Component>();
        internal readonly RectTransform m_Transform;
        internal bool m_Active = true, m_Asset, m_Keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name;
            Host.s_Objects.Add(this);
            m_Transform = (RectTransform)Attach(typeof(RectTransform));
        }

        /// Every transform is a RectTransform.
        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (m_Transform.m_Parent is null || m_Transform.m_Parent.m_Go.activeInHierarchy);
        internal GameObject Root { get { Transform t = m_Transform; while (!(t.m_Parent is null)) t = t.m_Parent; return t.m_Go; } }
        internal bool IsAsset => Root.m_Asset;

        /// Deactivation sends OnDisable and ends coroutines; first activation sends Awake before it returns.
        public void SetActive(bool value) { if (m_Active != value) Host.Change(this, () => m_Active = value); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.m_Types)
                    if (t != null && !m_Comps.Any(t.IsInstanceOfType)) AddComponent(t);
            Component c = Attach(type);
            Host.AwakeAll();
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_Go = this;
            m_Comps.Add(c);
            Host.s_Comps.Add(c);
            return c;
        }

        /// T may be a base class or an interface.
        public T GetComponent<T>() { foreach (Component c in m_Comps) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() => m_Comps.OfType<T>().ToArray();
        /// Self first, then depth-first; active objects only.
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<GameObject>();
            Walk(list, false);
            return list.SelectMany(g => g.m_Comps.OfType<T>()).ToArray();
        }

        internal void Walk(List<GameObject> list, bool all)
        {
            if (!all && !activeInHierarchy) return;
            list.Add(this);
            foreach (Transform child in m_Transform.m_Children) child.m_Go.Walk(list, all);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] Vector3 m_LocalEulerAngles;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);
        /// Appended as the last child; worldPositionStays is ignored (no positions are computed).
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null;
            if (ReferenceEquals(p, m_Parent)) return;
            Host.Change(m_Go, () =>
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = p;
                p?.m_Children.Add(this);
            });
        }

        public int childCount => m_Children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => m_Children[index];
        /// The children in order (a snapshot, so they may be moved or destroyed meanwhile).
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = Quaternion.Euler(value).eulerAngles; }
        /// World rotation: the parents' angles added up (exact for rotations about one axis, as in 2D UI).
        public Quaternion rotation
        {
            get => Quaternion.Euler(m_Parent is null ? m_LocalEulerAngles : m_Parent.rotation.eulerAngles + m_LocalEulerAngles);
            set => localEulerAngles = m_Parent is null ? value.eulerAngles : value.eulerAngles - m_Parent.rotation.eulerAngles;
        }
        /// <summary>
        /// These overloads add to the local Euler angles. Unity composes the turn with the local
        /// rotation, which gives the same result only for turns about one axis.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;
        /// <summary>
        /// The rect always starts at (0, 0) and takes its size from sizeDelta. In Unity, the
        /// position comes from the pivot, and the size equals sizeDelta only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}
