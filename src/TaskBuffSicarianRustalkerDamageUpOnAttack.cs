/*
 * Each run adds one more additive damage modifier, tagged with the buff's guid, to the buffed
 * node. It also grows the buff's running damage bonus by the same step.
 */
using System.Collections;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;

public class TaskBuffSicarianRustalkerDamageUpOnAttack : TaskBuff<BuffSicarianRustalkerDamageUpAfterAttack>
{
    #region Override Methods
    public override IEnumerator Execute()
    {
        AttributeDamage attr = new AttributeDamage((float) buff.damageUpAfterAttack);
        attr.SetGuid(buff.GetGuid());
        attr.SetType(Attribute.TYPE.ADD);
        nodeBuffable.GetAttributes().AddModifier(attr);
        // If damageUpAfterAttack is 4, three runs stack three +4 modifiers and leave damageBonus
        // at 12. The end-of-battle task clears both.
        buff.damageBonus += buff.damageUpAfterAttack;
        yield break;
    }
    #endregion
}
