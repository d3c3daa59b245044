/*
 * Runs the scan skill on one destroyable target. After the base execute it queues camera, facing,
 * animation, effect, wait and HUD text steps on the timeline, and reveals the target's life when
 * it is scannable. It then adds the skill's target buffs, one task at a time. The routine ends
 * only once the timeline has played every queued step.
 */
using System.Collections;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// The omnispex scans the target: its health becomes known to the player, and the buffs the
    /// skill puts on its target (a mark for the other shooters) are added to it.
    /// </summary>
    public class TaskSkillOmnispexExecute : TaskINodeSkillableSkillExecute
    {
        /// <summary>
        /// Seconds the timeline waits between the scan effect and the HUD text.
        /// </summary>
        private const float SCAN_DURATION = 1f;

        private TargetDestroyableInfo targetInfo;

        public TaskSkillOmnispexExecute()
        {
        }

        public TaskSkillOmnispexExecute(INodeSkillable nodeSkillable, ISkill skill, TargetDestroyableInfo targetInfo) : base(nodeSkillable, skill)
        {
            this.targetInfo = targetInfo;
        }

        public override IEnumerator Execute()
        {
            // A missing or dead target ends the routine before base.Execute, so this task queues
            // no step or action.
            INodeDestroyable target = targetInfo != null ? targetInfo.GetTarget() : null;
            if (target == null || SearchAllConstraints.Dead(target))
            {
                yield break;
            }

            yield return base.Execute();

            // Centers the camera on the midpoint of caster and target: a caster at (0,0,0) and a
            // target at (4,0,2) give (2,0,1).
            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, (item.GetCenterPosition() + target.GetCenterPosition()) * 0.5f));
            // Skipped when the caster scans itself, so it does not turn toward its own center.
            if (item.Get() != target.Get())
            {
                AppendStep(new StepINodeLookAt(item, target.GetCenterPosition(), 360f, Ease.InSine));
            }

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Hacking, true));

            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
            if (library != null && library.servoskullScanObject != null)
            {
                AppendStep(new StepVFXPlay<VFX>(library.servoskullScanObject, target.GetCenterPosition()));
            }

            AppendStep(new StepWait(SCAN_DURATION));
            AppendStep(new StepHUDINodeTextInfoShow(target, 1.5f).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Scan), Color.white));

            // Only the life reveal and the scan statistic depend on IsScannable; the buffs below
            // are added either way. The statistic is counted only when the caster is a techpriest
            // with statistics data.
            if (target.IsScannable())
            {
                AddAction(new ActionINodeDestroyableRevealLife(target));

                NodeTechpriest techpriest = item as NodeTechpriest;
                if (techpriest != null && techpriest.data.statistics != null)
                {
                    techpriest.data.statistics.AddEnemyScanned();
                }
            }

            INodeBuffable targetBuffable = target as INodeBuffable;
            SkillBehaviourTargetBuffable behaviourTargetBuffable = skill.Get<SkillBehaviourTargetBuffable>();
            if (targetBuffable != null && behaviourTargetBuffable != null)
            {
                foreach (Buff buff in behaviourTargetBuffable.GetBuffs())
                {
                    // Each buff runs as its own task and is awaited before the next one starts.
                    yield return Execute(new TaskINodeBuffableAdd(targetBuffable, buff));
                }
            }

            yield return WaitUntilTimelineEmpty.Default;
        }

        protected override string AddToStringInfo()
        {
            return "target: " + (targetInfo != null ? targetInfo.GetTarget() : null);
        }
    }
}
