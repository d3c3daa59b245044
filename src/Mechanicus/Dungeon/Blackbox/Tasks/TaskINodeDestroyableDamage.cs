/*
 * Applies a landed hit to a destroyable node and reports the loss. Execute copies the hit's
 * clamped values, decreases the life once per entry and splits what each Decrease call returns
 * into health and armour totals. AddStatistics credits those totals to the source and the target.
 * One text step then shows up to three lines. The health bar refresh step is appended next, and
 * the nested life update task runs last.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Takes the points of a landed hit off the target's life: the clamped values of the hit say
    /// how much each armour and the health lose. The loss is shown over the target, counted in the
    /// statistics of both sides, and the life is refreshed so the buffs reading it follow.
    /// </summary>
    public class TaskINodeDestroyableDamage : TaskItem<INodeDestroyable>
    {
        private const float TEXT_DURATION = 1.5f;

        private readonly IHitInfo hitInfo;

        private readonly ISkill skill;

        public TaskINodeDestroyableDamage(INodeDestroyable nodeDestroyable, IHitInfo hitInfo, ISkill skill) : base(nodeDestroyable)
        {
            this.hitInfo = hitInfo;
            this.skill = skill;
        }

        public override IEnumerator Execute()
        {
            // A missed hit or a node without life changes nothing and counts no statistics.
            if (item == null || hitInfo == null || !hitInfo.HasHit())
            {
                yield break;
            }

            EntityLife life = item.GetLife();
            if (life == null)
            {
                yield break;
            }

            // The clamped values are read before the life changes: they were worked out against
            // the life the target had when the hit landed.
            Dictionary<EntityLife.TYPE, int> values = new Dictionary<EntityLife.TYPE, int>(hitInfo.GetClampedValues());

            int healthLost = 0;
            int armorLost = 0;
            foreach (KeyValuePair<EntityLife.TYPE, int> value in values)
            {
                // Every type other than HEALTH adds to armorLost, so physical and energetic losses
                // are summed together.
                int lost = life.Decrease(value.Key, value.Value);
                if (value.Key == EntityLife.TYPE.HEALTH)
                {
                    healthLost += lost;
                }
                else
                {
                    armorLost += lost;
                }
            }

            // Statistics use the amounts Decrease returned, which can differ from the clamped
            // values shown in the text lines below.
            AddStatistics(healthLost, armorLost);

            StepHUDINodeTextInfoShow step = new StepHUDINodeTextInfoShow(item, TEXT_DURATION);
            bool hasText = false;
            if (healthLost > 0)
            {
                step.SetLine1("-" + healthLost, ColorConstant.health);
                hasText = true;
            }

            int physicalLost = GetValue(values, EntityLife.TYPE.ARMOR_PHYSICAL);
            if (physicalLost > 0)
            {
                step.SetLine2("-" + physicalLost, ColorConstant.armorPhysical);
                hasText = true;
            }

            int energeticLost = GetValue(values, EntityLife.TYPE.ARMOR_ENERGETIC);
            if (energeticLost > 0)
            {
                step.SetLine3("-" + energeticLost, ColorConstant.armorEnergeticText);
                hasText = true;
            }

            // A hit that removed nothing queues no text, but the health bar refresh and the life
            // update still run.
            if (hasText)
            {
                AppendStep(step);
            }

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));

            // Run last, so buffs reading the life see it after every Decrease above.
            yield return Execute(new TaskINodeDestroyableUpdateLife(item));
        }

        private static int GetValue(Dictionary<EntityLife.TYPE, int> values, EntityLife.TYPE type)
        {
            int value;
            // A type missing from the dictionary gives 0, because TryGetValue leaves the out value
            // at its default.
            values.TryGetValue(type, out value);
            return value;
        }

        /// <summary>
        /// The attacking side counts the damage it dealt, the hit side the health it lost; a
        /// techpriest keeps its own record of both.
        /// </summary>
        private void AddStatistics(int healthLost, int armorLost)
        {
            // The total covers health and both armours: 4 health plus 2 armour counts as 6 damage.
            int total = healthLost + armorLost;
            INodeSkillable source = hitInfo.GetInfo() != null ? hitInfo.GetInfo().GetSource() : null;

            // A node that damages itself is not credited with damage dealt.
            if (source != null && !ReferenceEquals(source, item))
            {
                NodePlayer sourcePlayer = source.GetNodePlayer();
                if (sourcePlayer != null && sourcePlayer.data != null && sourcePlayer.data.statistics != null)
                {
                    sourcePlayer.data.statistics.AddDamages(total);
                }

                NodeTechpriest sourceTechpriest = source as NodeTechpriest;
                if (sourceTechpriest != null && sourceTechpriest.data.statistics != null)
                {
                    sourceTechpriest.data.statistics.AddDamageDealt(total);
                    // A critical hit is counted even when it removed nothing.
                    if (hitInfo.GetHitType() == DamageConstant.HIT_TYPE.HIT_CRITICAL)
                    {
                        sourceTechpriest.data.statistics.AddCriticalAttack();
                    }
                    if (armorLost > 0)
                    {
                        sourceTechpriest.data.statistics.AddArmorBroken(armorLost);
                    }
                }
            }

            NodePlayer targetPlayer = item.GetNodePlayer();
            // Only health counts as points lost for the target's player, while a techpriest's
            // damage suffered also includes the armour.
            if (targetPlayer != null && targetPlayer.data != null && targetPlayer.data.statistics != null && healthLost > 0)
            {
                targetPlayer.data.statistics.AddPvLost(healthLost);
            }

            NodeTechpriest targetTechpriest = item as NodeTechpriest;
            if (targetTechpriest != null && targetTechpriest.data.statistics != null && total > 0)
            {
                targetTechpriest.data.statistics.AddDamageSuffered(total);
            }
        }

        protected override string AddToStringInfo()
        {
            return "hit: " + hitInfo + " skill: " + skill;
        }
    }
}
