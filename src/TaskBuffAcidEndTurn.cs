/*
 * Deals the acid buff's damagePerTurn as health damage to the buffed node itself. First it queues
 * a camera centre, a green HUD label, the acid VFX and a sound. It then runs a nested hit task in
 * which the node is both source and target, and ends with a 1.3 second wait.
 */
using UnityEngine;
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Config;
using Mechanicus.Data.Constants;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox;
using ZenveVik.Utils.I2Localization;

public class TaskBuffAcidEndTurn : TaskBuff<BuffAcid>
{
		public override IEnumerator Execute()
		{
                var target = nodeBuffable as Mechanicus.Dungeon.Entities.INodeDestroyable;
                var skillable = nodeBuffable as Mechanicus.Dungeon.Entities.INodeSkillable;
                // The task stops with nothing queued for nodes that are not skillable or are
                // already dead.
                if (skillable == null || (target as Mechanicus.Dungeon.Entities.INodeDestroyable).Dead())
                {
                    yield break;
                }
                                    
				AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeBuffable.GetCenterPosition()));
				AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, maxTimer: 1.5f).SetLine2(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Skill.AcidBuff), new Color(0.12f, 0.8f, 0.12f)));
				AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().acidDamage, nodeBuffable.GetCenterPosition()));
				AppendStep(new StepFmodEventPlayOneShot("event:/SFX/M_Sfx_Acid_Damage_2d", 0f));

                // OverrideDamages swaps in a single health-type entry built from the buff, and
                // both amount arguments get damagePerTurn (for example 3 and 3).
                var targetDestroyableHitInfo = new TargetDestroyableInfo(skillable, target);
                                targetDestroyableHitInfo.OverrideDamages(new List<IHitInfoDamage>()
                            {
                                new HitInfoDamage(buff.damagePerTurn, buff.damagePerTurn, DamageConstant.DAMAGE_TYPE.HEALTH),
                            });

                var hit = new HitInfoFlatDamage(targetDestroyableHitInfo);
                // The hit task is awaited before the wait is appended, so the pause lands after
                // whatever steps the hit queues.
                yield return Execute(new TaskINodeSkillableHitFactory(target, target, hit, null, NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));

				AppendStep(new StepWait(1.3f));
		}
}
