/*
 * This singleton supplies an on-attack task and an end-of-battle task for a critical bonus.
 * criticalUpAfterAttack is the configured step, and nbAttack is a configured count. criticalBonus
 * is shown read-only in the Odin inspector. Clone copies all three ints, so a clone starts with
 * the current criticalBonus.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff qui augmente le critique après avoir attaquer
    /// </summary>
    public class BuffSicarianRustalkerCriticalUpAfterAttack : Buff, IBuffSingleton, IBuffTriggerAttack, IBuffTriggerEndBattle
    {
        public int nbAttack;
        public int criticalUpAfterAttack;
        /// <summary>
        /// ReadOnly only blocks editing in the inspector; code can still assign this public field.
        /// </summary>
        [ReadOnly]
        public int criticalBonus;

        ITaskBuff IBuffTriggerAttack.GetTask()
        {
            return new TaskBuffSicarianRustalkerCriticalUpOnAttack();
        }

        ITaskBuff IBuffTriggerEndBattle.GetTask()
        {
            return new TaskBuffSicarianRustalkerCriticalUpBonusEndBattle();
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffSicarianRustalkerCriticalUpAfterAttack;
            buff.nbAttack = nbAttack;
            buff.criticalUpAfterAttack = criticalUpAfterAttack;
            buff.criticalBonus = criticalBonus;
            return buff;
        }
    }
}
