/*
 * Neutral dialog choice that runs TaskEventActionDoor, with no icon or description.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionDoor : DungeonEventDialogAction
    {
        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionDoor(this);
        }

        /// <summary>
        /// -100, shared with Cancel and Fight.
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
