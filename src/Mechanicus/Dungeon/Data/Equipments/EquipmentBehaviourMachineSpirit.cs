using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Weapon with a machine spirit: each use raises its gauge by the skill's
    /// AttributeMachineSpiritIncrease, and once the gauge is full the spirit is angry and the
    /// weapon's skills turn into their machine spirit variants. The gauge is kept in an
    /// EquipmentBehaviourMachineSpiritData and starts empty.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourMachineSpirit : IEquipmentBehaviour
    {
        /// <summary>
        /// Size of the gauge: the spirit is angry when it is reached.
        /// </summary>
        [SerializeField]
        private int valueMax = 3;

        [NonSerialized]
        private IEquipment equipment;

        public int GetValueMax()
        {
            return Mathf.Max(1, valueMax);
        }

        /// <summary>
        /// Raises the gauge after the skill was used, by the skill's AttributeMachineSpiritIncrease.
        /// </summary>
        public void Increase(ISkill skill)
        {
            if (skill == null || skill.GetAttributes() == null)
            {
                return;
            }

            Increase(Mathf.RoundToInt(skill.GetAttributes().GetValue<AttributeMachineSpiritIncrease>()));
        }

        public void Increase(int nb)
        {
            EquipmentBehaviourMachineSpiritData data = GetData();
            if (data != null)
            {
                data.Increase(nb);
            }
        }

        private EquipmentBehaviourMachineSpiritData GetData()
        {
            return equipment != null ? equipment.GetData<EquipmentBehaviourMachineSpiritData>() : null;
        }

        /// <summary>
        /// A fresh equipment starts with a calm spirit.
        /// </summary>
        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            this.equipment = equipment;
            EquipmentBehaviourMachineSpiritData data = GetData();
            if (data != null)
            {
                data.valueMax = GetValueMax();
                data.Reset();
            }
        }

        /// <summary>
        /// A loaded equipment keeps its saved gauge.
        /// </summary>
        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            this.equipment = equipment;
            EquipmentBehaviourMachineSpiritData data = GetData();
            if (data != null && data.valueMax <= 0)
            {
                data.valueMax = GetValueMax();
            }
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return typeof(EquipmentBehaviourMachineSpiritData);
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}
