/*
 * Raises the buffed node's maximum physical armour by the buff's armorMelee value, queued as an
 * action through AddAction rather than set directly.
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
    public class TaskBuffUpdateArmorPhysicalAdd : TaskBuff<BuffUpdateArmorPhysicalMax>
    {
        public override IEnumerator Execute()
        {
            // The as-cast gives null when the buffable node is not INodeDestroyable, and such
            // nodes are skipped with no action queued.
            var destroyable = this.nodeBuffable as INodeDestroyable;
            if (destroyable == null)
            {
                yield break;
            }
            AddAction<ActionINodeDestroyableArmorPhysicalMaxAdd>
                (
                    new ActionINodeDestroyableArmorPhysicalMaxAdd(destroyable, this.buff.armorMelee)
                );
        }
    }
}
