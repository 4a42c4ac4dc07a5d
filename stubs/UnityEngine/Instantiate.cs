// Stand-in for UnityEngine.Object.Instantiate: copies a hierarchy and its serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, (position, rotation));

        static Object Clone(Object original, Transform parent, bool world, (Vector3 pos, Quaternion rot)? place)
        {
            if (!Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Objects that are neither GameObjects nor components get a shallow
                // member-by-member copy here, so lists, arrays and other reference fields stay
                // shared with the original. Unity instead copies their serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map, 0);
                }
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (place == null && (world || parent == null))
            {
                place = (src.transform.position, src.transform.rotation);
            }
            if (parent != null)
            {
                t.Attach(parent);
                root.SetScene(parent.gameObject.scene);
            }
            if (place != null)
            {
                t.position = place.Value.pos;
                t.rotation = place.Value.rot;
            }
            if (root.activeInHierarchy)
            {
                EngineLoop.HierarchyChanged(root, true);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.activeSelf = s.activeSelf;
            g.transform.CopyFrom(s.transform);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                g.Attach((Component)(map[c] = (Component)Activator.CreateInstance(c.GetType(), true)));
            }
            foreach (Transform child in s.transform.children)
            {
                CopyTree(child.gameObject, map).transform.Attach(g.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    object v = CloneValue(f.GetValue(src), map, depth, out bool ok);
                    if (ok)
                    {
                        f.SetValue(dst, v);
                    }
                }
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth, out bool ok)
        {
            ok = true;
            if (v == null || v is string)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is decimal)
            {
                return v;
            }
            if (t.IsArray)
            {
                var a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CloneValue(a.GetValue(i), map, depth, out bool eok);
                    n.SetValue(eok ? e : a.GetValue(i), i);
                }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    object e = CloneValue(x, map, depth, out bool eok);
                    n.Add(eok ? e : x);
                }
                return n;
            }
            bool custom = t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.", StringComparison.Ordinal) && depth < 10;
            if (t.IsValueType)
            {
                if (custom && t.Assembly != engine)
                {
                    CopyFields(v, v, map, depth + 1);
                }
                return v;
            }
            if (custom)
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true)
                    : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            ok = false;
            return null;
        }
    }
}
