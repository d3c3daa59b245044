/*
 * This player buff's add and remove triggers supply the tasks for breaking energy armour. GetBuff
 * builds the BuffArmorBreaker they use. It sets energyDecrease to armorBreak and physicalDecrease
 * to zero, under buffGuidAdded.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour le briser l'armor energetique au tir du joueur
    /// </summary>
    public class BuffPlayerShroudpsalmBreakEnergyArmor : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        public int armorBreak;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerShroudpsalmBreakEnergyArmor;
            buff.armorBreak = armorBreak;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffArmorBreaker GetBuff()
        {
            var buff = new BuffArmorBreaker();
            buff.nbTurn = -1;
            // Only the energy side gets the amount. For example, armorBreak 2 gives energy 2 and
            // physical 0.
            buff.physicalDecrease = 0;
            buff.energyDecrease = armorBreak;
            buff.SetGuid(buffGuidAdded);
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerShroudpsalmEnergyArmorAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerShroudpsalmEnergyArmorRemove();
        }
    }
}
