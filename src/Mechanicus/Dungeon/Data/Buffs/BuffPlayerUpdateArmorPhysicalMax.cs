/*
 * This player buff holds a physical armour amount. Its add and remove triggers supply the tasks
 * that update the physical armour maximum. It builds no child buff, and Clone copies
 * armorPhysical.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour mettre a jour l'armor physique
    /// </summary>
    public class BuffPlayerUpdateArmorPhysicalMax : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        /// <summary>
        /// This is the only state beyond the base buff. The add and remove tasks are created
        /// without arguments.
        /// </summary>
        public int armorPhysical;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateArmorPhysicalMax;
            buff.armorPhysical = armorPhysical; 
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerUpdateArmorPhysicalAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerUpdateArmorPhysicalRemove();
        }
    }
}
