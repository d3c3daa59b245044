// Stand-in for the serializer's engine-object support (Sirenix.Serialization.UnitySerializationUtility): writes the members of an
// engine object that the engine itself would not keep into its SerializationData, and reads them back into the object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace Sirenix.Serialization
{
    public static class UnitySerializationUtility
    {
        static readonly UTF8Encoding utf8 = new UTF8Encoding(false);

        // serializeUnityFields false: only [OdinSerialize] members and the fields whose type the engine cannot keep
        // (dictionaries, interfaces, abstract types, nested lists...); true: every serialized member.
        public static void SerializeUnityObject(UnityEngine.Object unityObject, ref SerializationData data, bool serializeUnityFields = false, SerializationContext context = null)
        {
            // The context argument is ignored in this stub, unlike Odin, which serializes with the
            // settings it carries.
            if (unityObject == null)
                return;
            List<UnityEngine.Object> unityObjects = new List<UnityEngine.Object>();
            // This stub writes the data as JSON through Newtonsoft.Json, unlike Odin, which stores
            // it in its own binary format, so bytes written here and bytes written by Odin cannot
            // be read by each other.
            JsonSerializer serializer = JsonGraph.CreateSerializer(unityObjects, DataFormat.Binary);
            using (MemoryStream memory = new MemoryStream())
            {
                using (StreamWriter text = new StreamWriter(memory, utf8, 4096, true))
                {
                    using (JsonTextWriter writer = new JsonTextWriter(text))
                    {
                        writer.WriteStartObject();
                        foreach (SerializedMember member in GraphContractResolver.SerializedMembers(unityObject.GetType()))
                        {
                            if (member.Type == typeof(SerializationData))
                                continue;
                            if (!serializeUnityFields && !member.OdinSerialize && EngineCanKeep(member.Type))
                                continue;
                            writer.WritePropertyName(member.Name);
                            JsonGraph.WriteSlot(writer, GetValue(member, unityObject), member.Type, serializer);
                        }
                        writer.WriteEndObject();
                    }
                }
                data.SerializedFormat = DataFormat.Binary;
                data.SerializedBytes = memory.ToArray();
                data.ReferencedUnityObjects = unityObjects;
            }
        }

        public static void DeserializeUnityObject(UnityEngine.Object unityObject, ref SerializationData data, DeserializationContext context = null)
        {
            if (unityObject == null || data.SerializedBytes == null || data.SerializedBytes.Length == 0)
                return;
            Dictionary<string, SerializedMember> members = new Dictionary<string, SerializedMember>();
            foreach (SerializedMember member in GraphContractResolver.SerializedMembers(unityObject.GetType()))
                if (member.Type != typeof(SerializationData))
                    members[member.Name] = member;
            // The context argument is ignored here as well, so the data is read with only the
            // stored format and object list.
            JsonSerializer serializer = JsonGraph.CreateSerializer(data.ReferencedUnityObjects, data.SerializedFormat);
            using (StreamReader text = new StreamReader(new MemoryStream(data.SerializedBytes, false), utf8))
            {
                using (JsonTextReader reader = new JsonTextReader(text))
                {
                    reader.Read();
                    if (reader.TokenType != JsonToken.StartObject)
                        return;
                    reader.Read();
                    while (reader.TokenType == JsonToken.PropertyName)
                    {
                        string name = (string) reader.Value;
                        reader.Read();
                        if (members.TryGetValue(name, out SerializedMember member))
                            SetValue(member, unityObject, serializer.Deserialize(reader, member.Type));
                        else
                            reader.Skip();
                        reader.Read();
                    }
                }
            }
        }

        static object GetValue(SerializedMember member, object target)
        {
            FieldInfo field = member.Member as FieldInfo;
            return field != null ? field.GetValue(target) : ((PropertyInfo) member.Member).GetValue(target);
        }

        static void SetValue(SerializedMember member, object target, object value)
        {
            if (value == null && member.Type.IsValueType && Nullable.GetUnderlyingType(member.Type) == null)
                value = Activator.CreateInstance(member.Type);
            FieldInfo field = member.Member as FieldInfo;
            if (field != null)
                field.SetValue(target, value);
            else
                ((PropertyInfo) member.Member).SetValue(target, value);
        }

        // Whether the engine keeps a field of this type by itself: primitives, enums, strings, engine objects and structs,
        // [Serializable] classes and structs, and one-level arrays and lists of those.
        static bool EngineCanKeep(Type type)
        {
            if (type.IsArray)
                return type.GetArrayRank() == 1 && EngineCanKeepElement(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return EngineCanKeepElement(type.GetGenericArguments()[0]);
            return EngineCanKeepElement(type);
        }

        static bool EngineCanKeepElement(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(type))
                return true;
            if (type.IsArray || type.IsInterface || type.IsAbstract || type == typeof(object) || typeof(IEnumerable).IsAssignableFrom(type))
                return false;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                return false;
            if (type.Assembly == typeof(UnityEngine.Object).Assembly)
                return true;
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericTypeDefinition;
        }
    }
}
