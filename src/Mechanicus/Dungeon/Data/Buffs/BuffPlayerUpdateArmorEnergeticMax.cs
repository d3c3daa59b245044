/*
 * This player buff holds an energy armour amount. Its add and remove triggers supply the tasks
 * that update the energy armour maximum. It builds no child buff, and Clone copies armorEnergical.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour mettre a jour l'armor energetic
    /// </summary>
    public class BuffPlayerUpdateArmorEnergeticMax : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        /// <summary>
        /// This is the only state beyond the base buff. The add and remove tasks are created
        /// without arguments.
        /// </summary>
        public int armorEnergical;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateArmorEnergeticMax;
            buff.armorEnergical = armorEnergical;
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerUpdateArmorEnergeticAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerUpdateArmorEnergeticRemove();
        }
    }
}
