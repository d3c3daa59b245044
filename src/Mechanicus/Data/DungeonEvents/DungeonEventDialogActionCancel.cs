/*
 * Neutral dialog choice that runs TaskEventActionCancel, with no icon or description.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionCancel : DungeonEventDialogAction
    {
        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionCancel(this);
        }

        /// <summary>
        /// Same -100 as Door and Fight, between Dialog's -10000 and the -10 that reward
        /// constructors set.
        /// </summary>
        public override int GetPriorityLevel()
        {
            return -100;
        }

        public override TYPE GetActionType()
        {
            return TYPE.NEUTRAL;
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
