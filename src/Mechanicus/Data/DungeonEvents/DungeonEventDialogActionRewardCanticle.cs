/*
 * Reward action that grants one canticle with a progress amount, both passed as they are to
 * TaskEventActionRewardCanticle. It is offered only while the save does not list the canticle as
 * unlocked.
 */
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionRewardCanticle : DungeonEventDialogActionReward
    {
        public Canticle canticle;
        /// <summary>
        /// readonly and set only by the two-argument constructor, so instances made with the
        /// parameterless one keep 0.
        /// </summary>
        private readonly int progress;

        /// <summary>
        /// Leaves priorityLevel and progress at 0, unlike the two-argument constructor, which sets
        /// priority -10.
        /// </summary>
        public DungeonEventDialogActionRewardCanticle()
        {
        }

        public DungeonEventDialogActionRewardCanticle(Canticle canticle, int progress)
        {
            this.canticle = canticle;
            this.progress = progress;

            priorityLevel = -10;
        }

        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionRewardCanticle(this, canticle, progress);
        }

        public override TYPE GetActionType()
        {
            return TYPE.BONUS;
        }

        public override bool CanReward()
        {
            if (SaveManager.Get().dataArk.canticles.IsCanticleUnlocked(canticle))
            {
                return false;
            }

            return true;
        }

        public override UnityEngine.Sprite GetEventActionRewardIcon()
        {
            return null;
        }

        public override string GetActionDescription()
        {
            return null;
        }
    }
}
