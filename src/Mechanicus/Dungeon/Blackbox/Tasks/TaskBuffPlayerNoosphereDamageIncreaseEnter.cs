/*
 * On entry, queues one add action per buff listed by GetGeneratedBuffs, each targeting the buffed
 * node.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffPlayerNoosphereDamageIncreaseEnter : TaskBuff<BuffPlayerNoosphereDamageIncrease>
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            // Each generated buff gets its own action, in list order. An empty list queues
            // nothing.
            foreach (var buffGenerated in buff.GetGeneratedBuffs())
            {
                AddAction(new ActionINodeBuffableAdd(nodeBuffable, buffGenerated));
            }
            yield break;
        }
        #endregion
    }
}
