/*
 * Applies this player buff by queuing an action that attaches the buff's GetBuff result to the
 * buffed node. The coroutine then ends immediately without yielding.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffPlayerChantOfTheRemorslessFistBreakPhysicalArmorAdd : TaskBuff<BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor>
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            AddAction(new ActionINodeBuffableAdd(nodeBuffable, buff.GetBuff()));
            yield break;
        }
        #endregion
    }
}
