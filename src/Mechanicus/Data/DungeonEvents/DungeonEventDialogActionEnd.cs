/*
 * Dialog choice that runs TaskEventActionEnd, plus a variant that differs only in reporting
 * CINEMATIC as its type.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionEnd : DungeonEventDialogAction
    {
        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionEnd(this);
        }

        /// <summary>
        /// int.MaxValue, the highest possible number, shared only with the Heretek finish action.
        /// </summary>
        public override int GetPriorityLevel()
        {
            return int.MaxValue;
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

    /// <summary>
    /// Inherits the End task and priority unchanged.
    /// </summary>
    [System.Serializable]
    public class DungeonEventDialogActionEndCinematic : DungeonEventDialogActionEnd
    {
        public override TYPE GetActionType()
        {
            return TYPE.CINEMATIC;
        }
    }
}
