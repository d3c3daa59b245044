using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Icon of the equipment in the hub, the rewards and the skill tree.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourIcon : IEquipmentBehaviour
    {
        public Sprite icon;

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
