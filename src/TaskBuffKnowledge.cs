/*
 * Gives a destroyable buffed node a critical bonus that grows with its missing health, kept in one
 * attribute modifier tagged with buff.criticalGuid; other nodes are left untouched.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

public class TaskBuffKnowledge : TaskBuff<BuffKnowledge>
{
    public TaskBuffKnowledge() { }

    public override IEnumerator Execute()
    {
        if (nodeBuffable is INodeDestroyable nodeDestroyable)
        {
            var criticalAttributeModifier = nodeBuffable.GetAttributes().GetModifier(buff.criticalGuid);
            // The first run creates a zero-valued ADD modifier under that guid and attaches it;
            // later runs find it and only change its value.
            if (criticalAttributeModifier == null)
            {
                criticalAttributeModifier = new AttributeCritical(0f).SetType(Attribute.TYPE.ADD);
                criticalAttributeModifier.SetGuid(buff.criticalGuid);
                Apply(new GameEffectIAttributableAddModifiers(nodeBuffable, criticalAttributeModifier));
            }

            // Example: max health 20, current 12 and criticalPerMissingHp 2.5 give 8 × 2.5 = 20.
            // The clamp keeps the value within 0 to 100, and criticalBonus stores it truncated to
            // an int.
            float critical = (nodeDestroyable.GetLife().GetMax(Mechanicus.Data.Entities.EntityLife.TYPE.HEALTH) - nodeDestroyable.GetLife().Get(Mechanicus.Data.Entities.EntityLife.TYPE.HEALTH)) * buff.criticalPerMissingHp;
            critical = Mathf.Clamp(critical, 0f, 100f);
            criticalAttributeModifier.SetValue(critical);
            buff.criticalBonus = (int) critical;
        }
        yield break;
    }
}
