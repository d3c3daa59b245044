/*
 * Strips every damage modifier tagged with this buff's guid from the buffed node and resets the
 * buff's tracked damage bonus.
 */
using System.Collections;
using System.Linq;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;

public class TaskBuffSicarianRustalkerDamageUpBonusEndBattle : TaskBuff<BuffSicarianRustalkerDamageUpAfterAttack>
{
    public override IEnumerator Execute()
    {
        // Matching on both the type and the guid leaves damage modifiers from other sources
        // untouched.
        var modifiers = nodeBuffable.GetAttributes().GetAllModifiers().Where(attr => attr is AttributeDamage && attr.GetGuid() == buff.GetGuid());
        nodeBuffable.GetAttributes().RemoveModifiers(modifiers);
        // Zeroing the bonus keeps it consistent with the node, which now holds none of these
        // modifiers.
        buff.damageBonus = 0;
        yield break;
    }
}
