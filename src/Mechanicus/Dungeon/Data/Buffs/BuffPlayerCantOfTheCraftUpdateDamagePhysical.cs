/*
 * This player buff's add and remove triggers supply the tasks that grant and take away a
 * physical-damage bonus. GetBuff builds that bonus as a BuffPhysicalDamage holding damageAdded
 * under the fixed buffGuidAdded. Clone copies both values, so a clone generates identical
 * children.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour update les dégats Physique pour la bénédiction cantique du metalier
    /// </summary>
    public class BuffPlayerCantOfTheCraftUpdateDamagePhysical : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        public int damageAdded;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerCantOfTheCraftUpdateDamagePhysical;
            buff.damageAdded = damageAdded;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffPhysicalDamage GetBuff()
        {
            // Nothing is cached, so each call returns a separate BuffPhysicalDamage. Every
            // instance has nbTurn -1 and the same guid.
            var buff = new BuffPhysicalDamage();
            buff.nbTurn = -1;
            buff.damageAdded = damageAdded;

            buff.SetGuid(buffGuidAdded);
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerCantOfTheCraftUpdateDamagePhysicalAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerCantOfTheCraftUpdateDamagePhysicalRemove();
        }
    }
}
