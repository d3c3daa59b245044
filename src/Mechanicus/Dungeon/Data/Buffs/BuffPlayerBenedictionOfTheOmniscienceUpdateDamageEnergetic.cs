/*
 * This player buff's add and remove triggers supply the tasks that apply and withdraw an
 * energy-damage bonus. GetBuff describes that bonus: a BuffEnergyDamage that carries damageAdded
 * and is tagged with buffGuidAdded. Because of this, every generated bonus has the same guid.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour update les dégats energetic pour la bénédiction Omniscience
    /// </summary>
    public class BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        /// <summary>
        /// This flat amount is copied into each generated BuffEnergyDamage. For example, 4 yields a
        /// child whose damageAdded is 4.
        /// </summary>
        public int damageAdded;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic;
            buff.damageAdded = damageAdded;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffEnergyDamage GetBuff()
        {
            // A new object is made on every call and none is cached. Two calls give two instances
            // that share one guid.
            var buff = new BuffEnergyDamage();
            buff.nbTurn = -1;
            buff.damageAdded = damageAdded;

            buff.SetGuid(buffGuidAdded);
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergeticAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergeticRemove();
        }
    }
}
