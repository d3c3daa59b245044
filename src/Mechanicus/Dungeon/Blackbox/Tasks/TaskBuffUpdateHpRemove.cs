/*
 * Queues an action that lowers the buffed node's maximum hit points by the buff's hp value, the
 * field the add task also reads.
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
    public class TaskBuffUpdateHpRemove : TaskBuff<BuffUpdateHpMax>
    {
        public override IEnumerator Execute()
        {
            var destroyable = this.nodeBuffable as INodeDestroyable;
            // Non-destroyable nodes end the coroutine here, so no maximum-hp action is ever
            // created for them.
            if (destroyable == null)
            {
                yield break;
            }
            AddAction<ActionINodeDestroyableHpMaxRemove>
                (
                    new ActionINodeDestroyableHpMaxRemove(destroyable, this.buff.hp)
                );
        }
    }
}
