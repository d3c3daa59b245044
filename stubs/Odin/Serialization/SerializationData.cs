// Stand-in for the serializer's stored data of an engine object (Sirenix.Serialization): the bytes written by UnitySerializationUtility and the engine objects they refer to by index.
using System.Collections.Generic;

namespace Sirenix.Serialization
{
    public struct SerializationData
    {
        public DataFormat SerializedFormat;
        public byte[] SerializedBytes;
        public List<UnityEngine.Object> ReferencedUnityObjects;
    }

    public interface ISupportsPrefabSerialization
    {
        SerializationData SerializationData { get; set; }
    }
}
