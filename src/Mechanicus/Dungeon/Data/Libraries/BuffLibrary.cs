/*
 * Maps buff types to graphic data, using Odin serialization so that a dictionary keyed by Buff
 * objects is kept across Unity save and load. Initialize copies the serialized entries into a
 * cache keyed by each key's runtime type, and GetGraphicData looks a buff up by its type, so every
 * buff of a configured concrete type finds the same entry.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Sirenix.Serialization;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    [ShowOdinSerializedPropertiesInInspector]
    public class BuffLibrary : AssetLibrary, ISerializationCallbackReceiver, ISupportsPrefabSerialization
    {
        [SerializeField, HideInInspector, ExcludeDataFromInspector]
        SerializationData serializationData;
        SerializationData ISupportsPrefabSerialization.SerializationData
        {
            get
            {
                return serializationData;
            }
            set
            {
                serializationData = value;
            }
        }
        public System.Guid buffServoskullRepairGuid;

        /// <summary>
        /// Unity's own serializer skips Dictionary fields, so before saving the Odin utility writes
        /// such members into serializationData and after loading reads them back.
        /// </summary>
        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            UnitySerializationUtility.DeserializeUnityObject(this, ref this.serializationData);
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            UnitySerializationUtility.SerializeUnityObject(this, ref this.serializationData);
        }
        [SerializeField]
        Dictionary<Buff, BuffGraphicData> buffGraphicData = new Dictionary<Buff, BuffGraphicData>();
        Dictionary<Type, BuffGraphicData> cachedBuffGraphicData = new Dictionary<Type, BuffGraphicData>();

        protected override void Initialize()
        {
            base.Initialize();

            foreach (var kvp in buffGraphicData)
            {
                // Add throws if two keys share one runtime type, and lookup needs the exact type,
                // so a subclass of a configured buff finds nothing.
                cachedBuffGraphicData.Add(kvp.Key.GetType(), kvp.Value);
            }
        }

        [CanBeNull]
        public BuffGraphicData GetGraphicData([NotNull] Buff buff)
        {
            if (cachedBuffGraphicData.TryGetValue(buff.GetType(), out var v))
                return v;
            return null;
        }
    }
}
