/*
 * This player buff's add and remove triggers supply the tasks for a general damage bonus. Unlike
 * the energy and physical variants, GetBuff returns a BuffDamageIncrease whose effect comes from
 * an attached AttributeDamage modifier rather than from a field. Both the buff and its modifier
 * carry buffGuidAdded.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour l'incantation ame de fer
    /// </summary>
    public class BuffPlayerIncantationOfTheIronSoulUpdateDamage : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        public int damageAdded;
        [SerializeField]
        private Guid buffGuidAdded;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerIncantationOfTheIronSoulUpdateDamage;
            buff.damageAdded = damageAdded;
            buff.buffGuidAdded = buffGuidAdded;
            return buff;
        }

        public BuffDamageIncrease GetBuff()
        {
            // A new instance is made on each call, so repeated calls do not share modifiers.
            var buff = new BuffDamageIncrease();
            buff.SetGuid(buffGuidAdded);
            buff.nbTurn = -1;
            // The modifier gets the same guid as the buff, which ties the two together. For
            // example, damageAdded 5 gives a default AttributeDamage of 5.
            buff.AddModifier(Attribute.CreateDefault<AttributeDamage>(buffGuidAdded, damageAdded));
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerIncantationOfTheIronSoulUpdateDamageAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerIncantationOfTheIronSoulUpdateDamageRemove();
        }
    }
}
