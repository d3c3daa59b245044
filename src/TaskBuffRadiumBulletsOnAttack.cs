/*
 * Makes a living buffed node take flat health damage equal to buff.damagePerAttack, with the node
 * itself as both the source and the target of the hit.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

public class TaskBuffRadiumBulletsOnAttack : TaskBuff<BuffRadiumBullets>
{
    public TaskBuffRadiumBulletsOnAttack() { }

    public override IEnumerator Execute()
    {
        // Nodes that cannot both use skills and be destroyed, and dead nodes, get nothing.
        if (nodeBuffable is INodeSkillable nodeSkillable && nodeBuffable is INodeDestroyable nodeDestroyable)
        {
            if (SearchAllConstraints.Dead(nodeDestroyable)) yield break;
            // The override fixes the damage range: damagePerAttack 3 gives HitInfoDamage(3, 3,
            // HEALTH).
            TargetDestroyableInfo targetDestroyableInfo = new TargetDestroyableInfo(nodeSkillable, nodeDestroyable).OverrideDamages(new List<IHitInfoDamage>() { new HitInfoDamage(buff.damagePerAttack, buff.damagePerAttack, DamageConstant.DAMAGE_TYPE.HEALTH) });
            HitInfoFlatDamage hit = new HitInfoFlatDamage(targetDestroyableInfo);
            yield return Execute(new TaskINodeSkillableHitFactory(nodeDestroyable, nodeDestroyable, hit, null, NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));
        }

    }
}
