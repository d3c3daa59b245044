/*
 * This player buff's add and remove triggers supply the tasks for breaking physical armour.
 * GetBuff builds the BuffArmorBreaker they use. It sets physicalDecrease to armorBreak and
 * energyDecrease to zero, and tags the child with buffGuidAdded.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour le briser l'armor physique au tir du joueur
    /// </summary>
    public class BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        public int armorBreak;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor;
            buff.armorBreak = armorBreak;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffArmorBreaker GetBuff()
        {
            var buff = new BuffArmorBreaker();
            buff.nbTurn = -1;
            // Only the physical side gets the amount. For example, armorBreak 3 gives physical 3
            // and energy 0, the mirror of the energy-armour variant.
            buff.physicalDecrease = armorBreak;
            buff.energyDecrease = 0;

            buff.SetGuid(buffGuidAdded);
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerChantOfTheRemorslessFistBreakPhysicalArmorAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerChantOfTheRemorslessFistBreakPhysicalArmorRemove();
        }
    }
}
