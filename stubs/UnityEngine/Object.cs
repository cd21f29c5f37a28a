// Stand-in for Unity's Object, Instantiate and serializer rules (not the engine; plain behaviour for the game's scripts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public int GetInstanceID() => id;
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        /// <summary>
        /// Uses the short type name, as "Cube (GameObject)"; Unity writes the full type name with
        /// its namespace, as "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Gone at the end of the frame (OnDisable, OnDestroy).
        public static void Destroy(Object obj)
        {
            if (Alive(obj) && !Loop.destroyQueue.Contains(obj))
            {
                Loop.destroyQueue.Add(obj);
            }
        }

        // Components of that type on objects active in the hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Loop.objects.Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();

        /// <summary>
        /// Only components are searched, as in FindObjectsOfType, so asking for GameObject gives
        /// null here, while Unity finds an active game object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // A GameObject (or a component's) is copied with its children and components: every field, with
        // references into the copied hierarchy sent to the copies. The copy is a root in the active
        // scene and wakes at once if active. Other objects are copied shallowly.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!(original is GameObject || original is Component))
            {
                var shallow = (Object)original.MemberwiseClone();
                shallow.id = ++lastId;
                return (T)shallow;
            }
            var map = new Dictionary<Object, Object>();
            // The root copy keeps the original's name unchanged; Unity appends " (Clone)" to it.
            GameObject copy = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    // Every declared field is carried over, private and [NonSerialized] ones too;
                    // Unity copies only serialized fields and leaves the rest at their initial
                    // values in the copy.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Serial.Copy(f.GetValue(pair.Key), map, 0));
                    }
                }
            }
            foreach (Component c in map.Values.OfType<Component>())
            {
                c.Attached();
            }
            if (copy.activeInHierarchy)
            {
                Loop.SetActiveTree(copy, true);
            }
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelfValue = source.activeSelf, tag = source.tag, layer = source.layer };
            if (source.transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            Transform from = source.transform, to = go.transform;
            to.parentTransform = parent;
            parent?.children.Add(to);
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabledValue = b.enabledValue;
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                Clone(child.gameObject, to, map);
            }
            return go;
        }
    }

    // What Unity's serializer keeps: the fields it fills in on AddComponent and deep-copies on Instantiate.
    internal static class Serial
    {
        /// <summary>
        /// Copy and FillNulls go no deeper once depth passes this, and Copy then hands back the
        /// value itself; Unity's serializer allows ten levels.
        /// </summary>
        const int MaxDepth = 8;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Public or [SerializeField], not [NonSerialized], static or readonly; base class first.
        internal static List<FieldInfo> Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                fields.InsertRange(0, t.GetFields(Declared).Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
            }
            return fields;
        }

        // Null lists, arrays, strings and serializable classes get empty instances.
        internal static void FillNulls(object target, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                        : IsList(t) ? Activator.CreateInstance(t) : IsSerializableClass(t) ? New(t) : null;
                    f.SetValue(target, value);
                }
                if (value != null && IsSerializableClass(t))
                {
                    FillNulls(value, depth + 1);
                }
            }
        }

        internal static object New(Type t) => t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // Objects in the map go to their copies; arrays, lists and serializable classes are copied.
        internal static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            Type t = value?.GetType();
            if (value == null || value is string || t.IsValueType || depth > MaxDepth)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object c) ? c : o;
            }
            if (value is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                }
                return n;
            }
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(Copy(item, map, depth + 1));
                }
                return list;
            }
            if (!IsSerializableClass(t))
            {
                return value;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            for (Type b = t; b != typeof(object); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(Declared))
                {
                    f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                }
            }
            return copy;
        }
    }
}
