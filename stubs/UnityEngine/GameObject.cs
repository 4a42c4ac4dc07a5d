// Stand-in for UnityEngine.GameObject: components, activity, tags, layers and the Find functions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefabRoot;
        internal Scene sceneField;
        readonly Transform transformField;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneField = SceneManager.GetActiveScene();
            // Every object gets a RectTransform in this stub, whereas Unity gives a plain
            // Transform to objects outside UI.
            transformField = new RectTransform();
            Attach(transformField);
            EngineLoop.objects.Add(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => transformField;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and an unknown tag just matches nothing in
        /// FindGameObjectsWithTag, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, whereas Unity only accepts layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }
        public Scene scene => sceneField;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transformField.parent == null ? !prefabRoot : transformField.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            // On a destroyed object this call is silently ignored, whereas Unity throws a
            // MissingReferenceException.
            if (!destroyed)
            {
                activeSelf = value;
            }
            if (activeInHierarchy != before)
            {
                EngineLoop.HierarchyChanged(this, !before);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            UnityEngine.Events.UnityEventBase.FillEventFields(c);
        }

        internal void SetScene(Scene s)
        {
            sceneField = s;
            foreach (Transform child in transformField.children)
            {
                child.gameObject.SetScene(s);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transformField;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (req != null && !req.IsAbstract && GetComponent(req) == null)
                    {
                        AddComponent(req);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineLoop.Activate(c);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive) =>
            (includeInactive || activeInHierarchy ? new[] { this } : new GameObject[0]).Concat(transformField.children.SelectMany(c => c.gameObject.Tree(includeInactive)));

        public T GetComponentInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (Transform t = transformField; t != null; t = t.parent)
            {
                Component c = includeInactive || t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>(bool includeInactive = false) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (Component c in activeInHierarchy ? components.ToArray() : new Component[0])
            {
                received |= EngineLoop.Find(c.GetType(), methodName, args.Length) != null;
                EngineLoop.Send(c, methodName, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                Transform t = g.transformField;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--)
                {
                    t = t.parent;
                }
                if (i < 0 && g.activeInHierarchy && (t == null || !name.StartsWith("/")))
                {
                    return g;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
