/*
 * Repairs a target by handing each clamped value of the hit to the target's life and summing what
 * health and each armour actually took back. When nothing was taken, the task ends without any
 * record or display. Otherwise a techpriest source is credited with the total, a HUD text is shown
 * with one line per pool that gained, the health bar is refreshed, and the life update task runs
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Gives back to the target the points of a repair: the clamped values of the hit say how much
    /// the health and each armour take back, within their maxima. A dead target is not repaired.
    /// </summary>
    public class TaskINodeDestroyableRepair : TaskItem<INodeDestroyable>
    {
        /// <summary>
        /// How long the HUD repair text stays up, passed to its step.
        /// </summary>
        private const float TEXT_DURATION = 2f;

        private readonly IHitInfo hitInfo;

        public TaskINodeDestroyableRepair(INodeDestroyable nodeDestroyable, IHitInfo hitInfo) : base(nodeDestroyable)
        {
            this.hitInfo = hitInfo;
        }

        public override IEnumerator Execute()
        {
            if (item == null || hitInfo == null || !hitInfo.HasHit() || SearchAllConstraints.Dead(item))
            {
                yield break;
            }

            EntityLife life = item.GetLife();
            if (life == null)
            {
                yield break;
            }

            Dictionary<EntityLife.TYPE, int> values = new Dictionary<EntityLife.TYPE, int>(hitInfo.GetClampedValues());
            int health = 0;
            int physical = 0;
            int energetic = 0;
            foreach (KeyValuePair<EntityLife.TYPE, int> value in values)
            {
                // The value returned by Increase is what gets summed, not the requested one, so
                // the text and the statistics show only what the target really took.
                int given = life.Increase(value.Key, value.Value);
                // A type other than these three is still applied to the life but counts toward no
                // total.
                switch (value.Key)
                {
                    case EntityLife.TYPE.HEALTH:
                        health += given;
                        break;
                    case EntityLife.TYPE.ARMOR_PHYSICAL:
                        physical += given;
                        break;
                    case EntityLife.TYPE.ARMOR_ENERGETIC:
                        energetic += given;
                        break;
                }
            }

            int total = health + physical + energetic;
            // Pools already full, or zero values, give a total of 0 and stop the task here.
            if (total <= 0)
            {
                yield break;
            }

            // A techpriest repairing a unit keeps count of the points it gave back.
            INodeSkillable source = hitInfo.GetInfo() != null ? hitInfo.GetInfo().GetSource() : null;
            NodeTechpriest techpriest = source as NodeTechpriest;
            if (techpriest != null && techpriest.data.statistics != null)
            {
                techpriest.data.statistics.AddPointsRepaired(total);
            }

            // Each line is set only for a pool that gained points, so a pool with 0 leaves its
            // line empty.
            StepHUDINodeTextInfoShow step = new StepHUDINodeTextInfoShow(item, TEXT_DURATION);
            if (health > 0)
            {
                step.SetLine1(I2LocalizationManager.Format(ScriptLocalization.HUD.RepairValue, health), ColorConstant.health);
            }
            if (physical > 0)
            {
                step.SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Armor_Physic, physical), ColorConstant.armorPhysical);
            }
            if (energetic > 0)
            {
                step.SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Armor_Energ, energetic), ColorConstant.armorEnergeticText);
            }
            AppendStep(step);

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));

            // Runs after the HUD steps are queued, once the new values are in the life.
            yield return Execute(new TaskINodeDestroyableUpdateLife(item));
        }

        protected override string AddToStringInfo()
        {
            return "repair: " + hitInfo;
        }
    }
}
