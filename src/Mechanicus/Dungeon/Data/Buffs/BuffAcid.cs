/*
 * Defines an acid buff that stores a per-turn damage amount and hands out a task to run at end of
 * turn while the holder is not dead. Because it carries the IBuffSingleton marker,
 * BuffContainer.Add removes any earlier buff of this type before storing a new one.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs
{
    // -----------------------------------------------------------------------------------------------------------------

    public class BuffAcid : Buff, IBuffTriggerEndTurnNotDead, IBuffSingleton
    {
        #region FIELDS

        // -------------------------------------------------------------------------------------------------------------
        // --- Fields
        public int damagePerTurn = 1;
        #endregion

        #region METHODS

        /// <summary>
        /// Each call returns a new TaskBuffAcidEndTurn, so no task instance is shared between
        /// turns.
        /// </summary>
        ITaskBuff IBuffTriggerEndTurnNotDead.GetTask()
        {
            return new TaskBuffAcidEndTurn();
        }


        public override object Clone()
        {
            BuffAcid clone                  = (BuffAcid) base.Clone();
            // Copies the configured damage onto the clone, so the copy stored in a container keeps
            // this amount.
            clone.damagePerTurn             = this.damagePerTurn;
            return clone;
        }
        #endregion
    }
}
