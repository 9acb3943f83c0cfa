// Stand-in for the Unity engine: the base of every engine object, with Instantiate, Destroy,
// DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// A destroyed object compares equal to null, as the scripts' singletons expect.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Clone(original, null, position);
            AsGameObject(clone).transform.rotation = rotation;
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null);
        }

        /// <summary>
        /// Destroys a GameObject with its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                // Only a GameObject passes this cast, so a component given here throws, whereas
                // Unity's Destroy removes just that component from its object.
                Engine.destroyQueue.Add((GameObject)obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            AsGameObject(target).transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// The first active one, in creation order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy && !go.destroyed)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private static GameObject AsGameObject(Object obj)
        {
            return obj is Component c ? c.gameObject : (GameObject)obj;
        }

        /// <summary>
        /// Copies a whole hierarchy: new components whose serialized fields are copied, with
        /// references into the original hierarchy pointed at the copy's own objects. Awake and
        /// OnEnable run once the copy is whole.
        /// </summary>
        private static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            // Only a GameObject or a component can be copied here; another object, such as a
            // ScriptableObject, fails the cast in AsGameObject, though Unity's Instantiate copies
            // any object.
            GameObject source = AsGameObject(original);
            var map = new Dictionary<Object, Object>();
            Engine.BeginBuild();
            GameObject root = CloneTree(source, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (FieldInfo field in Serialization.Fields(from.GetType()))
                    {
                        // MapValue copies arrays and lists but hands back the same instance of a
                        // plain [Serializable] class, so such a field is shared by the original
                        // and the copy, whereas Unity's Instantiate gives the copy its own
                        // instance.
                        field.SetValue(pair.Value, MapValue(field.GetValue(from), map));
                    }
                }
            }
            root.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.position = position.Value;
            }
            Engine.EndBuild();
            return original is Component ? (T)(object)map[original] : (T)(object)root;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            source.transform.CopyTo(copy.transform);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(MapValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// Which fields Unity serializes (public or [SerializeField], of a type it can store), and the
    /// values that its deserialisation leaves in them: no serialized string, array, list or plain
    /// serializable object is ever null.
    /// </summary>
    internal static class Serialization
    {
        private static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        public static List<FieldInfo> Fields(Type type)
        {
            if (!cache.TryGetValue(type, out List<FieldInfo> fields))
            {
                fields = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                    && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                            && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && IsSerializable(field.FieldType))
                        {
                            fields.Add(field);
                        }
                    }
                }
                cache[type] = fields;
            }
            return fields;
        }

        public static void SetDefaults(object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (field.GetValue(target) != null)
                {
                    continue;
                }
                Type type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (!typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(target, Activator.CreateInstance(type));
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]);
            }
            // Of value types only primitives, enums and structs in the UnityEngine namespace
            // count, so a field of the scripts' own [Serializable] struct is left out here, though
            // Unity serializes it.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsValueType && type.Namespace == "UnityEngine")
                || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type));
        }
    }
}
