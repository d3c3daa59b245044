/*
 * Applies one tick of burn to the buffed node. It queues a camera centre, an orange HUD label, the
 * fire-damage VFX and the burn sound. It then builds a flat health hit of the buff's damagePerTurn
 * and runs it with the node as both attacker and target. A 1.3 second wait follows so the player
 * can read the result.
 */
using UnityEngine;
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Config;
using Mechanicus.Data.Constants;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox;
using ZenveVik.Utils.I2Localization;

public class TaskBuffBurnEndTurn : TaskBuff<BuffBurn>
{
		public override IEnumerator Execute()
		{
                var target = nodeBuffable as Mechanicus.Dungeon.Entities.INodeDestroyable;
                var skillable = nodeBuffable as Mechanicus.Dungeon.Entities.INodeSkillable;
                // Dead or non-skillable nodes take no burn, and the task exits before any visual
                // or sound is queued.
                if (skillable == null || (target as Mechanicus.Dungeon.Entities.INodeDestroyable).Dead())
                {
                    yield break;
                }
                                    
				AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeBuffable.GetCenterPosition()));
				AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, maxTimer: 1.5f).SetLine2(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Skill.BurnBuff), new Color(0.89f, 0.54f, 0.1f)));
				AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().fireDamage, nodeBuffable.GetCenterPosition()));
				AppendStep(new StepFmodEventPlayOneShot("event:/SFX/M_Sfx_Burn_Damage_2d", 0f));

                // The node's own skillable and destroyable views feed TargetDestroyableInfo, and
                // OverrideDamages replaces its damage list with a single health entry. Both amount
                // arguments are damagePerTurn, so a value of 4 passes 4 and 4.
                var targetDestroyableHitInfo = new TargetDestroyableInfo(skillable, target);
                                targetDestroyableHitInfo.OverrideDamages(new List<IHitInfoDamage>()
                            {
                                new HitInfoDamage(buff.damagePerTurn, buff.damagePerTurn, DamageConstant.DAMAGE_TYPE.HEALTH),
                            });

                var hit = new HitInfoFlatDamage(targetDestroyableHitInfo);
                // The nested hit runs to completion before the final StepWait is appended, which
                // keeps the wait after the hit's steps.
                yield return Execute(new TaskINodeSkillableHitFactory(target, target, hit, null, NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));

				AppendStep(new StepWait(1.3f));
		}
}
