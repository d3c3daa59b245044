/*
 * Hits the buffed node for the buff's damagePerAttack health damage. It uses the same camera, HUD,
 * acid VFX and acid sound pattern as the acid tick, but labels it with the corrupted technology
 * name. The hit is flagged to ignore other buffs and runs through a nested hit task in which the
 * node damages itself. It then waits 1.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

public class TaskBuffCorruptedTechnologyAfterAttack : TaskBuff<BuffCorruptedTechnologyAfterAttack>
{
    public override IEnumerator Execute()
    {
        INodeDestroyable target = (this.nodeBuffable as INodeDestroyable);
        INodeSkillable nodeSkillable = (this.nodeBuffable as INodeSkillable);
        // The task exits with nothing queued for nodes that are not skillable or are already dead.
        if (nodeSkillable == null || target.Dead())
        {
            yield break;
        }
        AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, this.nodeBuffable.GetCenterPosition(), 1f, null, null));
        AppendStep(new StepHUDINodeTextInfoShow(this.nodeBuffable, 1.5f).SetLine2(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.DlcHeretek.Skill_CorruptedTechnologyName), new Color(0.12f, 0.8f, 0.12f)));
        AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().acidDamage, this.nodeBuffable.GetCenterPosition()));
        AppendStep(new StepFmodEventPlayOneShot("event:/SFX/M_Sfx_Acid_Damage_2d", 0f));
        TargetDestroyableInfo targetDestroyableInfo = new TargetDestroyableInfo(nodeSkillable, target);
        // damagePerAttack is cast to float for both amount arguments of the single health-type
        // entry that replaces the hit's damage list.
        targetDestroyableInfo.OverrideDamages(new List<IHitInfoDamage>
        {
            new HitInfoDamage((float)this.buff.damagePerAttack, (float)this.buff.damagePerAttack, DamageConstant.DAMAGE_TYPE.HEALTH)
        });
        HitInfoFlatDamage hitInfoFlatDamage = new HitInfoFlatDamage(targetDestroyableInfo);
        // With this flag set, the flat hit is marked to skip other buffs. It differs from the acid
        // and burn ticks, which leave the flag unset.
        hitInfoFlatDamage.SetIgnoreOtherBuff(true);
        yield return base.Execute(new TaskINodeSkillableHitFactory(target, target, hitInfoFlatDamage, null, NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));
        // Appended only after the hit task has finished, so the 1.3 second pause follows the
        // damage steps.
        AppendStep(new StepWait(1.3f), null, null);
        yield break;
    }
}
