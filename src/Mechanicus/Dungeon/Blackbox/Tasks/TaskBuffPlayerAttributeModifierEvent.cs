/*
 * Two generic tasks that apply and withdraw the attribute modifier a player buff exposes through
 * GetAttribute. Each queues a single action on the buffed node and then ends without yielding.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffPlayerAttributeModifierAdd<T> : TaskBuff<T> where T : BuffPlayer, IBuffPlayerAttributeModifier
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            // The add and remove tasks each call GetAttribute again, so removal only undoes this
            // add if the remove action can match what that call returns.
            AddAction(new ActionIAttributableAddModifier(nodeBuffable, buff.GetAttribute()));
            yield break;
        }
        #endregion
    }

    public class TaskBuffPlayerAttributeModifierRemove<T> : TaskBuff<T> where T : BuffPlayer, IBuffPlayerAttributeModifier
    {
        #region Override Methods
        public override IEnumerator Execute()
        {
            AddAction(new ActionIAttributableRemoveModifier(nodeBuffable, buff.GetAttribute()));
            yield break;
        }
        #endregion
    }
}
