/*
 * Lowers the buffed node's maximum energetic armour by the buff's armorEnergical value. The change
 * is not applied here: it is queued as an action through AddAction.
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
    public class TaskBuffUpdateArmorEnergeticRemove : TaskBuff<BuffUpdateArmorEnergicalMax>
    {
        public override IEnumerator Execute()
        {
            var destroyable = this.nodeBuffable as INodeDestroyable;
            // A buffable node that is not also INodeDestroyable has nothing to change, so the task
            // ends without queuing an action.
            if (destroyable == null)
            {
                yield break;
            }
            AddAction<ActionINodeDestroyableArmorEnergeticMaxRemove>
                (
                    new ActionINodeDestroyableArmorEnergeticMaxRemove(destroyable, this.buff.armorEnergical)
                );
        }
    }
}
