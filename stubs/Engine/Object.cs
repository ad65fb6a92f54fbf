// Stand-in for Unity's Object, Component, Behaviour, MonoBehaviour and assets (Unity is not available here): plain objects; Host sends the messages.
using System;
using System.Collections;
using System.Text;

namespace UnityEngine
{
    /// A destroyed Object compares equal to null and converts to false.
    public class Object
    {
        internal string m_Name = "";
        internal bool m_Dead;

        public virtual string name { get => m_Name; set => m_Name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.m_Dead, bn = b is null || b.m_Dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.m_Dead;
        public override bool Equals(object other) => ReferenceEquals(this, other) || other is null && m_Dead;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// A clone of the whole GameObject (a component's clone is that component on it), named "X(Clone)"; Awake runs before it returns.
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent);
        /// At the end of the frame.
        public static void Destroy(Object obj) { if (!(obj is null) && !obj.m_Dead) Host.s_Doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_Go;
            if (!(go is null)) go.m_Keep = true;
        }
        /// The first in creation order on an active object of the loaded scenes.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Host.s_Comps)
                if (c is T t && !c.m_Dead && c.m_Go.activeInHierarchy && !c.m_Go.IsAsset) return t;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_Go;
        public GameObject gameObject => m_Go;
        public Transform transform => m_Go.m_Transform;
        public override string name { get => m_Go.name; set => m_Go.name = value; }
        public T GetComponent<T>() => m_Go.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_Go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_Go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool m_Awoken, m_Started;

        /// Disabling a running behaviour sends OnDisable.
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                bool was = Host.IsLive(this);
                m_Enabled = value;
                if (was && !value) Host.Send(this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// Runs to the first yield now, then once a frame after Update (null: next frame; WaitForSeconds; AsyncOperation until done).
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

        /// Ends this behaviour's coroutines where they wait.
        public void StopAllCoroutines() => Host.StopRoutines(this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; }
        public string text => m_Text;
        public byte[] bytes => Encoding.UTF8.GetBytes(m_Text);
        public override string ToString() => m_Text;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
    }
}
