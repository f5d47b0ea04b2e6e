// Stand-in for Unity's UnityEngine.Object and ScriptableObject (the engine is not on this machine):
// names and instance ids, destroyed objects comparing equal to null, Instantiate (a deep clone of a
// whole hierarchy: serialized fields copied, references into the cloned hierarchy re-pointed at the
// clones), Destroy at the end of the frame, DontDestroyOnLoad and FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;
        readonly int instanceId = ++lastInstanceId;
        string objectName = "";

        /// <summary>Set once destroyed; from then on the object compares equal to null.</summary>
        internal bool destroyed;
        /// <summary>Set while OnDisable / OnDestroy run during destruction.</summary>
        internal bool dying;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => instanceId;

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        /// <summary>The clone keeps the original's local position, rotation and scale under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        /// <summary>Takes effect at the end of the current frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null))
                Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Marks the root of the object's hierarchy so scene loads keep it.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!(go is null))
                go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Live scene objects only: active GameObjects and their components (enabled or not),
        /// never assets, objects of a scene still being built, or destroyed ones.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!Engine.IsLive(go))
                    continue;
                if ((object)go is T g)
                    found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t)
                        found.Add(t);
            }
            return found.ToArray();
        }

        // ---- Instantiate -------------------------------------------------------------------

        static Object Clone(Object original, Transform parent)
        {
            if (original is null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                var copy = (Object)Engine.New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (!(pair.Key is Component from) || from is Transform)
                    continue;
                var to = (Component)pair.Value;
                if (from is Behaviour b)
                    ((Behaviour)to).isEnabled = b.isEnabled;
                CopyFields(from, to, map, 0);
            }

            // The clone is placed before any of its messages run.
            Transform rt = root.transform, st = source.transform;
            rt.Attach(parent);
            if (parent is null && !(st.parent is null))
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            Engine.WakeTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyLocal(source.transform);
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = go.AddRaw(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> serializedFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Fields Unity would serialize: public or [SerializeField], not [NonSerialized], not readonly,
        /// of a serializable type. Engine types (namespace UnityEngine*) serialize their private state
        /// too, as the engine does natively. Other fields keep what the constructor gave them.
        /// </summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out var list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || engine || f.IsDefined(typeof(SerializeField)))
                        && IsSerializable(f.FieldType))
                        list.Add(f);
            }
            serializedFields[type] = list;
            return list;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (typeof(Delegate).IsAssignableFrom(t))
                return false;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsElement(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
                return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value is null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out object clone) ? clone : o;
            if (depth >= 10)
                return null;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            object plain = Engine.New(value.GetType());
            CopyFields(value, plain, map, depth + 1);
            return plain;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Engine.New(type);
    }
}
