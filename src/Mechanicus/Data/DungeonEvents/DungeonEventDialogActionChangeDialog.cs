/*
 * Neutral dialog choice carrying a DungeonEventDialog.ID, handed with the action to
 * TaskEventActionChangeDialog.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionChangeDialog : DungeonEventDialogAction
    {
        public DungeonEventDialog.ID id;

        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionChangeDialog(this);
        }

        /// <summary>
        /// int.MinValue, so no other action can report a lower priority number.
        /// </summary>
        public override int GetPriorityLevel()
        {
            return int.MinValue;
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
