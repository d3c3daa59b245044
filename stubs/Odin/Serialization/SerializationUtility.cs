// Stand-in for the serializer's entry points (Sirenix.Serialization.SerializationUtility): SerializeValue, DeserializeValue and
// CreateCopy, handed on to Newtonsoft.Json. DataFormat.JSON is indented JSON text, DataFormat.Binary the same JSON
// unindented, both as UTF-8 bytes. Engine objects are written as indexes into the unityObjects list when one is given, else as null.
using System;
using System.Collections.Generic;
using System.IO;

namespace Sirenix.Serialization
{
    public static class SerializationUtility
    {
        public static byte[] SerializeValue<T>(T value, DataFormat format, SerializationContext context = null)
        {
            return JsonGraph.Write(value, typeof(T), format, null);
        }

        public static byte[] SerializeValue<T>(T value, DataFormat format, out List<UnityEngine.Object> unityObjects, SerializationContext context = null)
        {
            unityObjects = new List<UnityEngine.Object>();
            return JsonGraph.Write(value, typeof(T), format, unityObjects);
        }

        public static T DeserializeValue<T>(Stream stream, DataFormat format, DeserializationContext context = null)
        {
            return DeserializeValue<T>(stream, format, null, context);
        }

        public static T DeserializeValue<T>(Stream stream, DataFormat format, List<UnityEngine.Object> referencedUnityObjects, DeserializationContext context = null)
        {
            object value = JsonGraph.Read(stream, typeof(T), format, referencedUnityObjects);
            return value == null ? default(T) : (T) value;
        }

        // A deep copy of the object's graph; the engine objects it refers to are shared, not copied.
        public static object CreateCopy(object obj)
        {
            if (obj == null)
                return null;
            Type type = obj.GetType();
            if (obj is string || type.IsPrimitive || type.IsEnum || obj is UnityEngine.Object)
                return obj;
            List<UnityEngine.Object> unityObjects = new List<UnityEngine.Object>();
            byte[] bytes = JsonGraph.Write(obj, type, DataFormat.Binary, unityObjects);
            using (MemoryStream stream = new MemoryStream(bytes, false))
            {
                return JsonGraph.Read(stream, type, DataFormat.Binary, unityObjects);
            }
        }
    }
}
