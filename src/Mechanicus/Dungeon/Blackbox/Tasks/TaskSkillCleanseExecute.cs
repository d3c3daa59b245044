/*
 * Runs the base execute first, then stages the cleanse on the stored target: the caster faces it,
 * prays, and an effect is shown. The caster then strips each buff that IsHarmful matches and adds
 * the skill's own buffs, and a HUD line confirms the cleanse. The skill-end task runs last whether
 * or not a target was set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Cleanses the ally chosen during preparation: every harmful effect it suffers (burn, acid,
    /// bleeding, slow, mark, disabling effects, taunt...) is taken off, then the buffs the skill
    /// gives its target are added, and the skill ends.
    /// </summary>
    public class TaskSkillCleanseExecute : TaskINodeSkillableSkillExecute
    {
        /// <summary>
        /// The kinds of buff that harm the unit holding them.
        /// </summary>
        private static readonly Type[] HARMFUL_BUFFS =
        {
            typeof(BuffAcid),
            typeof(BuffBurn),
            typeof(BuffFlayedOneBleedingTarget),
            typeof(BuffTeslaMovement),
            typeof(BuffPhosphorMark),
            typeof(BuffDisable),
            typeof(BuffDisarm),
            typeof(BuffImmobilize),
            typeof(BuffKnockDown),
            typeof(BuffAggroTarget),
            typeof(BuffRandomTarget)
        };

        /// <summary>
        /// Set only by the three-argument constructor; when it stays null, Execute goes straight
        /// from the base execute to the skill end.
        /// </summary>
        private INodeBuffable target;

        public TaskSkillCleanseExecute()
        {
        }

        public TaskSkillCleanseExecute(INodeSkillable nodeSkillable, ISkill skill, INodeBuffable target) : base(nodeSkillable, skill)
        {
            this.target = target;
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();

            if (target != null)
            {
                // A caster cleansing itself does not turn, since it would look at its own centre.
                if (item.Get() != target.Get())
                {
                    AppendStep(new StepINodeLookAt(item, target.GetCenterPosition(), 360f, Ease.InSine).SetInstant());
                }

                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Praying, true));
                AppendStep(new StepWait(1f));

                VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
                // A missing library or effect only skips the visual; the removals and additions
                // still run.
                if (library != null && library.genericBuffAdded != null)
                {
                    AppendStep(new StepVFXPlay<VFX>(library.genericBuffAdded, target.GetCenterPosition()));
                }

                // Copied first: each removal changes the buffs of the target.
                foreach (Buff buff in new List<Buff>(target.GetBuffs().Gets()))
                {
                    if (IsHarmful(buff))
                    {
                        // Each removal is passed the buff's own instance number, so it targets
                        // that instance.
                        yield return Execute(new TaskINodeBuffableRemove(target, buff, buff.instanceNumber));
                    }
                }

                // A skill without this behaviour only removes harmful buffs and grants nothing.
                SkillBehaviourTargetBuffable targetBuffable = skill.Get<SkillBehaviourTargetBuffable>();
                if (targetBuffable != null)
                {
                    foreach (Buff buff in targetBuffable.GetBuffs())
                    {
                        yield return Execute(new TaskINodeBuffableAdd(target, buff));
                    }
                }

                // The text is shown even when no buff was removed or added.
                AppendStep(new StepHUDINodeTextInfoShow(target, 1.5f)
                    .SetLine1(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Update1.Effects_HUD_Cleanse_Target), ColorConstant.upData));
                AppendStep(new StepWait(1.5f));
            }

            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        /// <summary>
        /// Static and public, so other code can test a buff against the same list.
        /// </summary>
        public static bool IsHarmful(Buff buff)
        {
            if (buff == null)
            {
                return false;
            }

            foreach (Type type in HARMFUL_BUFFS)
            {
                // IsInstanceOfType also matches subclasses: a buff whose class derives from
                // BuffBurn counts as harmful. The first matching type returns true, so the order
                // of the array does not change the result.
                if (type.IsInstanceOfType(buff))
                {
                    return true;
                }
            }

            return false;
        }

        protected override string AddToStringInfo()
        {
            return "target: " + target;
        }
    }
}
