/*
 * Queues an action that raises the buffed node's maximum hit points by the buff's hp value, but
 * only when that node is INodeDestroyable.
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
    public class TaskBuffUpdateHpAdd : TaskBuff<BuffUpdateHpMax>
    {
        public override IEnumerator Execute()
        {
            var destroyable = this.nodeBuffable as INodeDestroyable;
            // A null cast means the node is not INodeDestroyable; the task yields nothing and adds
            // no action.
            if (destroyable == null)
            {
                yield break;
            }
            AddAction<ActionINodeDestroyableHpMaxAdd>
                (
                    new ActionINodeDestroyableHpMaxAdd(destroyable, this.buff.hp)
                );
        }
    }
}
