// Part of the serializer stand-in (Sirenix.Serialization): the Newtonsoft.Json settings, contract resolver and converters that
// SerializationUtility hands on to, so that a value's whole object graph (serialized fields, derived types, shared references,
// cycles, dictionaries with any keys) is written and read back; engine objects are written as an index into a list.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Sirenix.Serialization
{
    // Per-call state, reached by the converters through the serializer's StreamingContext.
    internal sealed class GraphState
    {
        internal readonly List<UnityEngine.Object> UnityObjects;

        internal GraphState(List<UnityEngine.Object> unityObjects)
        {
            UnityObjects = unityObjects;
        }
    }

    internal sealed class SerializedMember
    {
        internal string Name;
        internal MemberInfo Member;
        internal Type Type;
        internal bool OdinSerialize;
    }

    internal static class JsonGraph
    {
        static readonly GraphContractResolver resolver = new GraphContractResolver();
        static readonly UTF8Encoding utf8 = new UTF8Encoding(false);

        internal static JsonSerializer CreateSerializer(List<UnityEngine.Object> unityObjects, DataFormat format)
        {
            // DataFormat.Binary gives unindented JSON text here, not a binary encoding as in Odin.
            // Bytes written by Odin in its binary format are not JSON and cannot be read by this
            // code.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ContractResolver = resolver,
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
                FloatParseHandling = FloatParseHandling.Double,
                MaxDepth = null,
                // Objects are tracked by identity, as the serializer does: a type's own Equals is never asked.
                EqualityComparer = ReferenceEqualityComparer.Instance,
                Formatting = format == DataFormat.JSON ? Formatting.Indented : Formatting.None,
                Context = CallContext(new GraphState(unityObjects))
            };
            return JsonSerializer.Create(settings);
        }

#pragma warning disable SYSLIB0050
        static StreamingContext CallContext(GraphState state)
        {
            return new StreamingContext(StreamingContextStates.All, state);
        }
#pragma warning restore SYSLIB0050

        internal static List<UnityEngine.Object> UnityObjectsOf(JsonSerializer serializer)
        {
            GraphState state = serializer.Context.Context as GraphState;
            return state?.UnityObjects;
        }

        internal static byte[] Write(object value, Type declaredType, DataFormat format, List<UnityEngine.Object> unityObjects)
        {
            JsonSerializer serializer = CreateSerializer(unityObjects, format);
            using (MemoryStream memory = new MemoryStream())
            {
                using (StreamWriter text = new StreamWriter(memory, utf8, 4096, true))
                {
                    using (JsonTextWriter writer = new JsonTextWriter(text))
                    {
                        serializer.Serialize(writer, value, declaredType);
                    }
                }
                return memory.ToArray();
            }
        }

        internal static object Read(Stream stream, Type type, DataFormat format, List<UnityEngine.Object> unityObjects)
        {
            JsonSerializer serializer = CreateSerializer(unityObjects, format);
            using (StreamReader text = new StreamReader(stream, utf8, true, 4096, true))
            {
                using (JsonTextReader reader = new JsonTextReader(text))
                {
                    if (!reader.Read())
                        return null;
                    return ReadSlot(reader, type, serializer);
                }
            }
        }

        internal static string TypeName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        // Writes a value in a slot of the given declared type. A primitive in a slot declared as object keeps its exact type
        // ({"$type": ..., "$value": ...}), which JSON numbers alone would lose.
        internal static void WriteSlot(JsonWriter writer, object value, Type declaredType, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            Type type = value.GetType();
            if (declaredType == typeof(object) && NeedsTypeTag(type))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("$type");
                writer.WriteValue(TypeName(type));
                writer.WritePropertyName("$value");
                if (type.IsEnum)
                    writer.WriteValue(Convert.ToInt64(value));
                else
                    serializer.Serialize(writer, value, type);
                writer.WriteEndObject();
                return;
            }
            serializer.Serialize(writer, value, declaredType);
        }

        // Reads a value from a slot of the given declared type. A slot declared as an interface or as object may hold an
        // engine object, whose {"$type", "$index"} form the serializer could not build by itself.
        internal static object ReadSlot(JsonReader reader, Type declaredType, JsonSerializer serializer)
        {
            if (!IsOpenSlot(declaredType) || reader.TokenType != JsonToken.StartObject)
                return serializer.Deserialize(reader, declaredType);
            JToken token = JToken.ReadFrom(reader);
            if (token is JObject obj && obj.TryGetValue("$index", out JToken index) && index.Type == JTokenType.Integer)
                return UnityObjectConverter.Resolve((int) index, declaredType, serializer);
            using (JsonReader tokenReader = token.CreateReader())
            {
                return serializer.Deserialize(tokenReader, declaredType);
            }
        }

        // A slot that any type may fill, engine objects included.
        internal static bool IsOpenSlot(Type declaredType)
        {
            return declaredType == typeof(object) || declaredType.IsInterface;
        }

        static bool NeedsTypeTag(Type type)
        {
            if (type.IsEnum)
                return true;
            if (type == typeof(bool) || type == typeof(long) || type == typeof(double) || type == typeof(string))
                return false;
            return type.IsPrimitive || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset)
                || type == typeof(TimeSpan) || type == typeof(Guid);
        }
    }

    internal sealed class GraphContractResolver : DefaultContractResolver
    {
        static readonly Assembly engineAssembly = typeof(UnityEngine.Object).Assembly;
        static readonly ConcurrentDictionary<Type, List<SerializedMember>> membersCache = new ConcurrentDictionary<Type, List<SerializedMember>>();

        readonly UnityObjectConverter unityObjectConverter = new UnityObjectConverter();
        readonly PairConverter pairConverter = new PairConverter();
        readonly SlotConverter slotConverter = new SlotConverter();
        readonly DelegateConverter delegateConverter = new DelegateConverter();
        readonly StackConverter stackConverter = new StackConverter();

        public GraphContractResolver()
        {
            // Types implementing ISerializable are written by their fields like any other class.
            // Odin can instead write such types through GetObjectData and read them back through
            // their serialization constructor.
            IgnoreSerializableInterface = true;
            IgnoreSerializableAttribute = true;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(objectType))
            {
                JsonObjectContract unityContract = new JsonObjectContract(objectType);
                unityContract.Converter = unityObjectConverter;
                return unityContract;
            }
            if (typeof(Delegate).IsAssignableFrom(objectType))
            {
                JsonObjectContract delegateContract = new JsonObjectContract(objectType);
                delegateContract.Converter = delegateConverter;
                return delegateContract;
            }
            if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                JsonObjectContract pairContract = new JsonObjectContract(objectType);
                pairContract.Converter = pairConverter;
                return pairContract;
            }
            if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Stack<>))
            {
                JsonArrayContract stackContract = CreateArrayContract(objectType);
                stackContract.Converter = stackConverter;
                return stackContract;
            }
            JsonContract contract;
            if (HasNonStringKeys(objectType))
                contract = CreateArrayContract(objectType);
            else if (IsEnumerableObject(objectType))
                contract = CreateObjectContract(objectType);
            else
                contract = base.CreateContract(objectType);
            if (contract is JsonArrayContract array && array.CollectionItemType != null && JsonGraph.IsOpenSlot(array.CollectionItemType))
                array.ItemConverter = slotConverter;
            if (objectType.IsValueType)
                contract.IsReference = false;
            // Arrays and collections built from a constructor cannot be shared on reading: such a collection is written whole
            // wherever it is met (its items keep their references).
            if (contract is JsonArrayContract && !CanBeShared(objectType))
                contract.IsReference = false;
            if (contract is JsonDictionaryContract dictionary && dictionary.DictionaryValueType != null && JsonGraph.IsOpenSlot(dictionary.DictionaryValueType))
                dictionary.ItemConverter = slotConverter;
            return contract;
        }

        // A concrete dictionary whose keys are not strings is written as a list of key/value pairs, so that any key reads back.
        static bool HasNonStringKeys(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
                return false;
            foreach (Type i in type.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                    return i.GetGenericArguments()[0] != typeof(string);
            return false;
        }

        // Whether a collection can be read back as one shared object: it is made empty, then filled.
        static bool CanBeShared(Type type)
        {
            if (type.IsArray)
                return false;
            if (type.IsInterface || type.IsAbstract)
                return true;
            if (type.GetConstructor(Type.EmptyTypes) == null)
                return false;
            if (typeof(IList).IsAssignableFrom(type))
                return true;
            foreach (Type i in type.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>))
                    return true;
            return false;
        }

        // A class of the game that can be enumerated but is not a collection is written by its fields.
        static bool IsEnumerableObject(Type type)
        {
            if (type.IsArray || type.IsInterface || type.IsAbstract || type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type))
                return false;
            if (IsFrameworkType(type) || typeof(IList).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type))
                return false;
            foreach (Type i in type.GetInterfaces())
                if (i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(ICollection<>) || i.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
                    return false;
            return true;
        }

        static bool IsFrameworkType(Type type)
        {
            string ns = type.Namespace ?? "";
            return type.Assembly == typeof(object).Assembly || ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal);
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            if (!objectType.IsAbstract && !objectType.IsInterface && !objectType.IsValueType && !IsFrameworkType(objectType))
            {
                // Built with its parameterless constructor when it has one (public or not), else without running any constructor.
                ConstructorInfo ctor = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null)
                    contract.DefaultCreator = () => ctor.Invoke(null);
                else
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
            }
            return contract;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            if (IsFrameworkType(type))
                return base.CreateProperties(type, memberSerialization);
            List<JsonProperty> properties = new List<JsonProperty>();
            foreach (SerializedMember member in SerializedMembers(type))
            {
                JsonProperty property = new JsonProperty
                {
                    PropertyName = member.Name,
                    UnderlyingName = member.Member.Name,
                    PropertyType = member.Type,
                    DeclaringType = member.Member.DeclaringType,
                    ValueProvider = CreateMemberValueProvider(member.Member),
                    Readable = true,
                    Writable = true
                };
                if (JsonGraph.IsOpenSlot(member.Type))
                    property.Converter = slotConverter;
                properties.Add(property);
            }
            return properties;
        }

        // The members the serializer writes, base class first: public fields, fields marked [SerializeField] or [OdinSerialize],
        // and properties marked [OdinSerialize] that can be read and written; never [NonSerialized], static, readonly or delegate
        // fields. Types of the engine stand-in (its maths structs and the like) are written by all their instance fields.
        internal static List<SerializedMember> SerializedMembers(Type type)
        {
            return membersCache.GetOrAdd(type, FindSerializedMembers);
        }

        static List<SerializedMember> FindSerializedMembers(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                chain.Insert(0, t);
            List<SerializedMember> members = new List<SerializedMember>();
            HashSet<string> names = new HashSet<string>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                    if (IsSerializedField(field))
                        members.Add(NewMember(field, field.FieldType, names));
                foreach (PropertyInfo property in t.GetProperties(flags))
                    if (property.IsDefined(typeof(OdinSerializeAttribute), true) && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                        members.Add(NewMember(property, property.PropertyType, names));
            }
            return members;
        }

        static SerializedMember NewMember(MemberInfo member, Type type, HashSet<string> names)
        {
            // A private field hidden by one of the same name in a derived class keeps its own entry.
            string name = member.Name;
            if (!names.Add(name))
            {
                name = member.DeclaringType.Name + "." + member.Name;
                for (int i = 2; !names.Add(name); i++)
                    name = member.DeclaringType.Name + "." + member.Name + i;
            }
            return new SerializedMember
            {
                Name = name,
                Member = member,
                Type = type,
                OdinSerialize = member.IsDefined(typeof(OdinSerializeAttribute), true)
            };
        }

#pragma warning disable SYSLIB0050
        static bool IsNonSerialized(FieldInfo field)
        {
            return field.IsNotSerialized;
        }
#pragma warning restore SYSLIB0050

        static bool IsSerializedField(FieldInfo field)
        {
            if (field.IsStatic || field.IsLiteral || IsNonSerialized(field))
                return false;
            Type type = field.FieldType;
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type == typeof(IntPtr) || type == typeof(UIntPtr))
                return false;
            if (field.DeclaringType.Assembly == engineAssembly)
                return true;
            if (field.IsInitOnly)
                return false;
            return field.IsPublic
                || field.IsDefined(typeof(OdinSerializeAttribute), true)
                || field.IsDefined(typeof(UnityEngine.SerializeField), true);
        }
    }

    // An engine object is written as {"$type": ..., "$index": n}, n its place in the call's list of engine objects (added on
    // first use), or as null when the call has no list; it reads back as the list's object at that place.
    internal sealed class UnityObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(UnityEngine.Object).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            UnityEngine.Object obj = value as UnityEngine.Object;
            List<UnityEngine.Object> list = JsonGraph.UnityObjectsOf(serializer);
            if (obj == null || list == null)
            {
                writer.WriteNull();
                return;
            }
            int index = list.FindIndex(o => ReferenceEquals(o, obj));
            if (index < 0)
            {
                index = list.Count;
                list.Add(obj);
            }
            writer.WriteStartObject();
            writer.WritePropertyName("$type");
            writer.WriteValue(JsonGraph.TypeName(value.GetType()));
            writer.WritePropertyName("$index");
            writer.WriteValue(index);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            int index = -1;
            if (reader.TokenType == JsonToken.Null)
                return null;
            if (reader.TokenType == JsonToken.Integer)
            {
                index = Convert.ToInt32(reader.Value);
            }
            else
            {
                reader.Read();
                while (reader.TokenType == JsonToken.PropertyName)
                {
                    string name = (string) reader.Value;
                    reader.Read();
                    if (name == "$index" && reader.Value != null)
                        index = Convert.ToInt32(reader.Value);
                    else
                        reader.Skip();
                    reader.Read();
                }
            }
            return Resolve(index, objectType, serializer);
        }

        internal static object Resolve(int index, Type type, JsonSerializer serializer)
        {
            List<UnityEngine.Object> list = JsonGraph.UnityObjectsOf(serializer);
            if (list == null || index < 0 || index >= list.Count)
                return null;
            UnityEngine.Object obj = list[index];
            return type.IsInstanceOfType(obj) ? obj : null;
        }
    }

    // A key/value pair as {"Key": ..., "Value": ...}, each written for its declared type.
    internal sealed class PairConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Type type = value.GetType();
            Type[] args = type.GetGenericArguments();
            object key = type.GetProperty("Key").GetValue(value);
            // A pair whose engine-object key would be written as null (no list, or a destroyed object) is left out, as a
            // dictionary cannot take a null key back.
            if (key is UnityEngine.Object unityKey && (unityKey == null || JsonGraph.UnityObjectsOf(serializer) == null))
                return;
            writer.WriteStartObject();
            writer.WritePropertyName("Key");
            JsonGraph.WriteSlot(writer, key, args[0], serializer);
            writer.WritePropertyName("Value");
            JsonGraph.WriteSlot(writer, type.GetProperty("Value").GetValue(value), args[1], serializer);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Type pairType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
                return pairType == objectType ? Activator.CreateInstance(pairType) : null;
            Type[] args = pairType.GetGenericArguments();
            object key = null;
            object value = null;
            reader.Read();
            while (reader.TokenType == JsonToken.PropertyName)
            {
                string name = (string) reader.Value;
                reader.Read();
                if (name == "Key")
                    key = JsonGraph.ReadSlot(reader, args[0], serializer);
                else if (name == "Value")
                    value = JsonGraph.ReadSlot(reader, args[1], serializer);
                else
                    reader.Skip();
                reader.Read();
            }
            if (key == null && args[0].IsValueType)
                key = Activator.CreateInstance(args[0]);
            if (value == null && args[1].IsValueType)
                value = Activator.CreateInstance(args[1]);
            return Activator.CreateInstance(pairType, key, value);
        }
    }

    // The converter of slots declared as an interface or as object (fields, list items, dictionary values): see WriteSlot and ReadSlot.
    internal sealed class SlotConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return JsonGraph.IsOpenSlot(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JsonGraph.WriteSlot(writer, value, typeof(object), serializer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return JsonGraph.ReadSlot(reader, objectType, serializer);
        }
    }

    // A stack as a list from bottom to top, so that pushing the items back in order rebuilds it as it was.
    internal sealed class StackConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Stack<>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Type itemType = value.GetType().GetGenericArguments()[0];
            List<object> items = new List<object>();
            foreach (object item in (IEnumerable) value)
                items.Insert(0, item);
            writer.WriteStartArray();
            foreach (object item in items)
                JsonGraph.WriteSlot(writer, item, itemType, serializer);
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            Type itemType = objectType.GetGenericArguments()[0];
            object stack = Activator.CreateInstance(objectType);
            MethodInfo push = objectType.GetMethod("Push");
            reader.Read();
            while (reader.TokenType != JsonToken.EndArray)
            {
                push.Invoke(stack, new object[] { JsonGraph.ReadSlot(reader, itemType, serializer) });
                reader.Read();
            }
            return stack;
        }
    }

    // Delegates are not data: written as null, read as null.
    internal sealed class DelegateConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Delegate).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Every delegate is written as null and read back as null here. Odin's serializer can
        /// write a delegate's target and method and rebuild the delegate on reading.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteNull();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            reader.Skip();
            return null;
        }
    }
}
