/*
 * On exit, queues one remove action per buff listed by GetGeneratedBuffs, mirroring the enter
 * task.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffPlayerNoosphereDamageIncreaseExit : TaskBuff<BuffPlayerNoosphereDamageIncrease>
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            // This relies on GetGeneratedBuffs listing the same buffs that were added on entry. An
            // empty list queues nothing.
            foreach (var buffGenerated in buff.GetGeneratedBuffs())
            {
                AddAction(new ActionINodeBuffableRemove(nodeBuffable, buffGenerated));
            }
            yield break;
        }
        #endregion
    }
}
