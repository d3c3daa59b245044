/*
 * Queues an action that lowers the buffed node's maximum physical armour by the buff's armorMelee
 * value, the same field the matching add task passes.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBuffUpdateArmorPhysicalRemove : TaskBuff<BuffUpdateArmorPhysicalMax>
    {
        public override IEnumerator Execute()
        {
            // A node that is not INodeDestroyable gets nothing: the coroutine stops before
            // AddAction, so no action exists to run later.
            var destroyable = this.nodeBuffable as INodeDestroyable;
            if (destroyable == null)
            {
                yield break;
            }
            AddAction<ActionINodeDestroyableArmorPhysicalMaxRemove>
                (
                    new ActionINodeDestroyableArmorPhysicalMaxRemove(destroyable, this.buff.armorMelee)
                );
        }
    }
}
