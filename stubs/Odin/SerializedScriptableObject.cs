// Stand-in for the serializer's ScriptableObject base (Sirenix.OdinInspector.SerializedScriptableObject): a ScriptableObject whose members the
// engine cannot keep are written to and read from its serializationData around the engine's own serialization.
using Sirenix.Serialization;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject, ISerializationCallbackReceiver, ISupportsPrefabSerialization
    {
        [SerializeField, HideInInspector]
        private SerializationData serializationData;

        SerializationData ISupportsPrefabSerialization.SerializationData
        {
            get { return serializationData; }
            set { serializationData = value; }
        }

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            UnitySerializationUtility.DeserializeUnityObject(this, ref serializationData);
            OnAfterDeserialize();
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            OnBeforeSerialize();
            UnitySerializationUtility.SerializeUnityObject(this, ref serializationData);
        }

        protected virtual void OnAfterDeserialize()
        {
        }

        protected virtual void OnBeforeSerialize()
        {
        }
    }
}
