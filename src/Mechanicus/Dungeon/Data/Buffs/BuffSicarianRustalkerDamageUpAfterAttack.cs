/*
 * This singleton supplies an on-attack task and an end-of-battle task for a damage bonus.
 * damageUpAfterAttack is the configured step, and damageBonus is shown read-only in the Odin
 * inspector. Clone copies both, so a clone starts with the current damageBonus.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff qui augmente les damages après avoir attaquer
    /// </summary>
    public class BuffSicarianRustalkerDamageUpAfterAttack : Buff, IBuffSingleton, IBuffTriggerAttack, IBuffTriggerEndBattle
    {
        public int damageUpAfterAttack;
        /// <summary>
        /// ReadOnly only blocks editing in the inspector; code can still assign this public field.
        /// </summary>
        [ReadOnly]
        public int damageBonus;

        ITaskBuff IBuffTriggerAttack.GetTask()
        {
            return new TaskBuffSicarianRustalkerDamageUpOnAttack();
        }

        ITaskBuff IBuffTriggerEndBattle.GetTask()
        {
            return new TaskBuffSicarianRustalkerDamageUpBonusEndBattle();
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffSicarianRustalkerDamageUpAfterAttack;
            buff.damageUpAfterAttack = damageUpAfterAttack;
            buff.damageBonus = damageBonus;
            return buff;
        }
    }
}
