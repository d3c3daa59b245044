/*
 * This player buff holds an hp amount. Its add and remove triggers supply the tasks that raise and
 * restore maximum hit points, and Clone copies that amount.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff pour augment la vie max
    /// </summary>
    public class BuffPlayerUpdateHpMax : BuffPlayer, IBuffTriggerAdd, IBuffTriggerRemove
    {
        /// <summary>
        /// This is the only state beyond the base buff. The tasks are created without arguments.
        /// </summary>
        public int hp;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateHpMax;
            buff.hp = hp;
            return buff;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerUpdateHpAdd();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerUpdateHpRemove();
        }
    }
}
