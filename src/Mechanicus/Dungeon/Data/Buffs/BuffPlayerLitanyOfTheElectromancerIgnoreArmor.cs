/*
 * This player buff's add and remove triggers supply the tasks for ignoring armour. GetBuff returns
 * a BuffIgnoreArmor under buffGuidAdded.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour ignorer l'armure
    /// </summary>
    public class BuffPlayerLitanyOfTheElectromancerIgnoreArmor : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        public int nbAttack;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerLitanyOfTheElectromancerIgnoreArmor;
            buff.nbAttack = nbAttack;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffIgnoreArmor GetBuff()
        {
            // The generated buff has no amount; only its turn count and guid are set.
            var buff = new BuffIgnoreArmor();
            buff.nbTurn = -1;

            buff.SetGuid(buffGuidAdded);
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerLitanyOfTheElectromancerIgnoreArmorAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerLitanyOfTheElectromancerIgnoreArmorRemove();
        }
    }
}
