/*
 * This player buff raises the damage taken while in the noosphere. Its enter and exit triggers
 * supply tasks, and GetGeneratedBuffs yields the effect those tasks work with: one
 * BuffDamageIncrease that adds nbDamage to both received energy damage and received physical
 * damage. That child is built on first enumeration and then cached. It uses this buff's own guid
 * for itself and for both modifiers.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff qui augmente les dégats reçus dans la noosphère
    /// </summary>
    public class BuffPlayerNoosphereDamageIncrease : BuffPlayer, IBuffTriggerNoosphereEnter, IBuffTriggerNoosphereExit
    {
        [SerializeField]
        private int nbDamage;
        /// <summary>
        /// This is the cached generated buff. It is hidden from the inspector, and Clone here does
        /// not assign it.
        /// </summary>
        [SerializeField, HideInInspector]
        private BuffDamageIncrease buff;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerNoosphereDamageIncrease;
            buff.nbDamage = nbDamage;
            return buff;
        }

        public IEnumerable<Buff> GetGeneratedBuffs()
        {
            // The child is built lazily. The first enumeration creates it, and later ones yield
            // that same object even if nbDamage changed in between.
            if (buff == null)
            {
                buff = new BuffDamageIncrease();
                buff.SetGuid(GetGuid());
                buff.nbTurn = -1;
                // Both modifiers get the same amount. For example, nbDamage 2 adds 2 to received
                // energy damage and 2 to received physical damage.
                buff.AddModifier(Attribute.CreateDefault<AttributeReceiveDamageEnergeticIncrease>(GetGuid(), nbDamage));
                buff.AddModifier(Attribute.CreateDefault<AttributeReceiveDamagePhysicalIncrease>(GetGuid(), nbDamage));
            }
            // The sequence always contains exactly one element.
            yield return buff;
        }

        public int GetNbDamage()
        {
            return nbDamage;
        }

        ITaskBuff IBuffTriggerNoosphereExit.GetTask()
        {
            return new TaskBuffPlayerNoosphereDamageIncreaseExit();
        }

        ITaskBuff IBuffTriggerNoosphereEnter.GetTask()
        {
            return new TaskBuffPlayerNoosphereDamageIncreaseEnter();
        }
    }
}
