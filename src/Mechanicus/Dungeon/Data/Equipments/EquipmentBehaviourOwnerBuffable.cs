using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Buffs the equipment gives its owner for the battle.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourOwnerBuffable : IEquipmentBehaviour
    {
        /// <summary>
        /// Buff templates; the unit receives clones of them.
        /// </summary>
        public List<Buff> buffs = new List<Buff>();

        public IEnumerable<Buff> GetBuffs()
        {
            if (buffs == null)
            {
                yield break;
            }

            foreach (Buff buff in buffs)
            {
                if (buff != null)
                {
                    yield return buff;
                }
            }
        }

        /// <summary>
        /// The first buff that is T or derives from it, or null.
        /// </summary>
        [CanBeNull]
        public T GetBuff<T>() where T : Buff
        {
            foreach (Buff buff in GetBuffs())
            {
                T typed = buff as T;
                if (typed != null)
                {
                    return typed;
                }
            }

            return null;
        }

        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            if (buffs == null)
            {
                buffs = new List<Buff>();
            }
        }

        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            if (buffs == null)
            {
                buffs = new List<Buff>();
            }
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
