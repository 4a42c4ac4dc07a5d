// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines and Invoke run in EngineLoop).
using System;
using System.Collections;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;
        internal bool live;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;

        public override string name { get => owner?.name; set => owner.name = value; }

        public string tag { get => owner.tag; set => owner.tag = value; }

        internal virtual bool Enabled => true;

        /// <summary>
        /// Plain string comparison in this stub, so any tag is accepted, whereas Unity reports an
        /// error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => owner.CompareTag(tag);

        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value)
                {
                    return;
                }
                enabledField = value;
                if (owner != null && owner.activeInHierarchy)
                {
                    if (value)
                    {
                        EngineLoop.Activate(this);
                    }
                    else
                    {
                        EngineLoop.Deactivate(this);
                    }
                }
            }
        }

        internal override bool Enabled => enabledField;

        public bool isActiveAndEnabled => enabledField && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => EngineLoop.StartCoroutine(this, EngineLoop.Send(this, methodName) as IEnumerator);

        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => routine != null && c.root == routine);

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, 0f);
    }
}
