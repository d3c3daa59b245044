/*
 * Exposes the noosphere radius set on the asset. The behaviour binds nothing on initialize or
 * load, asks for no data type and adds no skills.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Equipment of a servoskull: the noosphere radius the skull spreads around its owner.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourServoskull : IEquipmentBehaviour
    {
        [SerializeField]
        private float noosphereRadius;

        /// <summary>
        /// Returns the serialized value as it is, with no clamp, so an asset left unset gives a
        /// radius of 0.
        /// </summary>
        public float GetNoosphereRadius()
        {
            return noosphereRadius;
        }

        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
        }

        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return null;
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}
