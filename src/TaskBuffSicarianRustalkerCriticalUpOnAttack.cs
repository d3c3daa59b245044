/*
 * Each run stacks one more additive critical modifier on the buffed node and queues a generic
 * buff-added VFX at the node's center. It also advances the buff's attack counter and its running
 * critical total.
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

public class TaskBuffSicarianRustalkerCriticalUpOnAttack : TaskBuff<BuffSicarianRustalkerCriticalUpAfterAttack>
{
    #region Override Methods
    public override IEnumerator Execute()
    {
        AttributeCritical attr = new AttributeCritical((float) buff.criticalUpAfterAttack);
        // Every stacked modifier carries the buff's guid, which marks it as belonging to this
        // buff.
        attr.SetGuid(buff.GetGuid());
        attr.SetType(Attribute.TYPE.ADD);
        nodeBuffable.GetAttributes().AddModifier(attr);
        AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericBuffAdded, nodeBuffable.GetCenterPosition()));
        // If criticalUpAfterAttack is 5, three runs leave nbAttack at 3, criticalBonus at 15, and
        // three +5 modifiers on the node.
        buff.nbAttack++;
        buff.criticalBonus += buff.criticalUpAfterAttack;
        yield break;
    }
    #endregion
}
