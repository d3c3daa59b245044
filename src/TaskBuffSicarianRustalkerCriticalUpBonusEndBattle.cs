/*
 * Ends the critical bonus at the end of battle: every AttributeCritical modifier on the node whose
 * guid matches the buff's guid is removed, other modifiers stay, and the buff's criticalBonus goes
 * back to 0.
 */
using System.Collections;
using System.Linq;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;

public class TaskBuffSicarianRustalkerCriticalUpBonusEndBattle : TaskBuff<BuffSicarianRustalkerCriticalUpAfterAttack>
{
    public TaskBuffSicarianRustalkerCriticalUpBonusEndBattle() { }

    public override IEnumerator Execute()
    {
        var attrToRemove = nodeBuffable.GetAttributes().GetAllModifiers().Where(attr => attr is AttributeCritical && attr.GetGuid() == buff.GetGuid());
        nodeBuffable.GetAttributes().RemoveModifiers(attrToRemove);
        buff.criticalBonus = 0;
        yield break;
    }
}
