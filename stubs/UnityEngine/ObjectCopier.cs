// Part of the engine stand-in: the copy behind Instantiate — a new object of the same type with its serialized fields copied,
// references into the copied hierarchy pointing at the copies; under a SerializedMonoBehaviour, whose serializer keeps what the
// engine cannot, a plain object is copied whether its type is [Serializable] or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        static readonly Assembly stubs = typeof(ObjectCopier).Assembly;
        static readonly Type[] engineCore = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

        internal static object CreateLike(object original)
        {
            return CreateLike(original.GetType());
        }

        internal static object CreateLike(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static GameObject CloneGameObject(GameObject source, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    CopySerializedFields(c, pair.Value, map);
            if (parent != null)
                clone.transform.SetParent(parent, worldPositionStays);
            if (position.HasValue)
                clone.transform.position = position.Value;
            if (rotation.HasValue)
                clone.transform.rotation = rotation.Value;
            clone.SetActiveSilently(false);
            clone.SetActive(source.activeSelf);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name, true);
            clone.SetActiveSilently(false);
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            Transform st = source.transform;
            if (st is RectTransform srt)
            {
                clone.AddComponent<RectTransform>();
                RectTransform crt = (RectTransform) clone.transform;
                crt.anchorMin = srt.anchorMin;
                crt.anchorMax = srt.anchorMax;
                crt.pivot = srt.pivot;
                crt.sizeDelta = srt.sizeDelta;
            }
            clone.transform.localPosition = st.localPosition;
            clone.transform.localRotation = st.localRotation;
            clone.transform.localScale = st.localScale;
            map[st] = clone.transform;
            foreach (Component c in source.ComponentList.Skip(1))
            {
                Component copy = (Component) CreateLike(c);
                copy.Attach(clone);
                clone.ComponentList.Add(copy);
                if (c is Behaviour b)
                    ((Behaviour) copy).SetEnabledSilently(b.enabled);
                map[c] = copy;
            }
            foreach (Transform child in st.Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.SetActiveSilently(child.gameObject.activeSelf);
                childClone.transform.SetParentSilently(clone.transform);
            }
            return clone;
        }

        /// <summary>
        /// Gives the fields that the engine's serializer fills (public or [SerializeField], of a serializable type) the value it
        /// gives them on a new component or asset: "" for a string, an empty array or list, a new instance of a serializable class.
        /// </summary>
        internal static void InitSerializedFields(object target, int depth = 0)
        {
            if (depth > 7)
                return;
            for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != stubs; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsNotSerialized || field.GetValue(target) != null)
                        continue;
                    if (!field.IsPublic && !field.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField"))
                        continue;
                    object value = DefaultSerializedValue(field.FieldType, depth);
                    if (value != null)
                        field.SetValue(target, value);
                }
        }

        static bool UnitySerializable(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type.IsSerializable && !type.IsAbstract && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type);
        }

        static object DefaultSerializedValue(Type type, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return type.GetArrayRank() == 1 && UnitySerializable(type.GetElementType()) ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return UnitySerializable(type.GetGenericArguments()[0]) ? Activator.CreateInstance(type) : null;
            if (type.IsValueType || typeof(Object).IsAssignableFrom(type) || !UnitySerializable(type) || type.IsGenericType && !type.Name.StartsWith("UnityEvent"))
                return null;
            if (typeof(IEnumerable).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            object value = Activator.CreateInstance(type);
            InitSerializedFields(value, depth + 1);
            return value;
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsLiteral || field.IsInitOnly && !field.DeclaringType.Assembly.Equals(stubs))
                return false;
            if (engineCore.Contains(field.DeclaringType))
                return false;
            if (field.DeclaringType.Assembly == stubs)
                return true;
            if (field.IsNotSerialized)
                return false;
            if (field.IsPublic)
                return true;
            return field.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField" || a.GetType().Name == "OdinSerializeAttribute");
        }

        internal static void CopySerializedFields(object source, object target, Dictionary<object, object> map, bool odin = false)
        {
            map[source] = target;
            odin |= source is Sirenix.OdinInspector.SerializedMonoBehaviour;
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(field))
                        field.SetValue(target, CopyValue(field.GetValue(source), map, odin));
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool odin)
        {
            // A null field value stays null in the copy. Unity's serializer cannot store null for
            // a field of a [Serializable] plain class, so in Unity the clone gets a new instance
            // with default values.
            if (value == null)
                return null;
            // Several fields pointing at one plain object get one shared copy through the map.
            // Unity serializes such objects by value when there is no [SerializeReference], so its
            // clone holds separate instances.
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            Type type = value.GetType();
            if (value is Object || value is string || type.IsPrimitive || type.IsEnum || value is Delegate || value is Type)
                return value;
            // Structs are returned as they are, so reference fields inside them still point at the
            // original's objects, including Unity objects in the copied hierarchy. Unity
            // serializes a [Serializable] struct field by field and remaps those references to the
            // copies.
            if (type.IsValueType)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, odin), i);
                return copy;
            }
            // Dictionaries are copied here whenever their field counts as serialized. Unity does
            // not serialize Dictionary fields, so its clone keeps whatever the constructor gave
            // them.
            if (value is IDictionary dictionary && type.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary) Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry entry in dictionary)
                    copy[CopyValue(entry.Key, map, odin)] = CopyValue(entry.Value, map, odin);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                IList copy = (IList) Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, odin));
                return copy;
            }
            if ((type.IsSerializable || odin) && !(value is IEnumerable))
            {
                object copy = CreateLike(type);
                CopySerializedFields(value, copy, map, odin);
                return copy;
            }
            return value;
        }
    }
}
