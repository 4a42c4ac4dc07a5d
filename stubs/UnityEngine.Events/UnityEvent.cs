// Stand-in for UnityEngine.Events.UnityEvent: a list of runtime listeners called in the order they were added.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();

        // Unity fills every public or [SerializeField] UnityEvent field of a component, so scripts
        // never see one as null; GameObject.Attach calls this for each new component.
        internal static void FillEventFields(Component component)
        {
            for (Type t = component.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && !f.IsInitOnly
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && f.FieldType.GetConstructor(Type.EmptyTypes) != null && f.GetValue(component) == null)
                    {
                        f.SetValue(component, Activator.CreateInstance(f.FieldType));
                    }
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            // A copy, so a listener may add or remove listeners while the event runs.
            foreach (UnityAction call in _calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _calls.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
