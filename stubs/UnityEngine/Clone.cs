// Stand-in for the Unity engine: Instantiate as a deep copy of a GameObject tree and its components.
// Fields are copied the way Unity's serializer copies them: public and [SerializeField] fields (all fields of the
// engine's own components, whose state Unity keeps natively) holding values, strings, engine objects (remapped into
// the copy when they point inside the copied tree), arrays and Lists of those, and [Serializable] classes; other
// fields and references (dictionaries, delegates, plain classes) keep the value the new instance's constructor gave.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Keep = new object();

        internal static Object Clone(Object original, Transform parent)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcRoot, map);
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (object o in map.Values) if (o is GameObject g) g.isAsset = false;
            if (parent != null) root.transform.SetParent(parent, false);
            else
            {
                Host.roots.Add(root);
                Host.Refresh(root);
            }
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.mActive = src.activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = dst;
                if (c is Behaviour b) ((Behaviour)copy).mEnabled = b.mEnabled;
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(dt, false);
            }
            return dst;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly) || f.IsNotSerialized) continue;
                    object v = Copy(f.GetValue(src), map);
                    if (v != Keep && !f.IsInitOnly) f.SetValue(dst, v);
                }
            }
        }

        private static object Copy(object v, Dictionary<object, object> map)
        {
            // Structs are copied as whole values, so engine object references inside them are not
            // remapped into the copy, unlike Unity's serializer.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
            if (map.TryGetValue(v, out object done)) return done;
            Type type = v.GetType();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Value(Copy(a.GetValue(i), map), a.GetValue(i)), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(Value(Copy(e, map), e));
                return nl;
            }
            if (type.IsSerializable && !(v is Delegate) && type.Namespace?.StartsWith("System") != true && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(type);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return Keep;
        }

        private static object Value(object copied, object original) { return copied == Keep ? original : copied; }
    }
}
