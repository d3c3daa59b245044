/*
 * Holds the settings for a stealth effect that is applied at battle start. The start-battle
 * trigger supplies a TaskBuffCogOccultarisStealthAdd, and GetBuff provides the stealth buff that
 * this task can apply. The stealth child is built from buffGuid on the first call and reused after
 * that. Clone copies only the configured guids and the critical bonus.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff ajouter par le cerebral boost qui lui permet de donner l'invisibilité a une unité
    /// </summary>
    public class BuffCogOccultarisStealth : Buff, IBuffTriggerStartBattle
    {
        public Guid buffGuid;

        public Guid criticalGuid;
        public int criticalBonus;

        /// <summary>
        /// This cached child is not set by Clone here.
        /// </summary>
        private BuffSicarianInfiltratorStealth buff;
        public override object Clone()
        {
            var buff = base.Clone() as BuffCogOccultarisStealth;

            buff.buffGuid = buffGuid;
            buff.criticalGuid = criticalGuid;
            buff.criticalBonus = criticalBonus;
            return buff;
        }

        public BuffSicarianInfiltratorStealth GetBuff()
        {
            if (buff != null)
            {
                return buff;
            }

            // It is built once with 1 turn and BASE_ATTACK decrease. Later calls return this same
            // object, even if buffGuid has changed since.
            buff = new BuffSicarianInfiltratorStealth();
            buff.SetGuid(buffGuid);
            buff.nbTurn = 1;
            buff.decreaseBehaviour = DECREASE_BEHAVIOUR.BASE_ATTACK;

            return buff;
        }

        public ITaskBuff GetTask()
        {
            return new TaskBuffCogOccultarisStealthAdd();
        }
    }
}
