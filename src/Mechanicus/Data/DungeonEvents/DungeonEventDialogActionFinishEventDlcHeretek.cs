/*
 * Dialog choice that runs TaskEventActionFinishEventDlcHeretek, with no icon or description; its
 * type follows the serialized isFight flag.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionFinishEventDlcHeretek : DungeonEventDialogAction
    {
        [SerializeField]
        private bool isFight;
        
        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionFinishEventDlcHeretek(this);
        }

        public override int GetPriorityLevel()
        {
            // int.MaxValue, the same as the End action.
            return int.MaxValue;
        }

        /// <summary>
        /// FIGHT when isFight is set, otherwise NEUTRAL.
        /// </summary>
        public override TYPE GetActionType()
        {
            return isFight ? TYPE.FIGHT : TYPE.NEUTRAL;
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
