/*
 * Dialog action that hands its list of descriptions to TaskEventActionDialog; it reports type
 * FIGHT and has no icon or description.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionDialog : DungeonEventDialogAction
    {
        [Required]
        public List<DungeonEventDialogDescription> descriptions;

        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionDialog(this);
        }

        /// <summary>
        /// -10000, lower than every other action here except ChangeDialog's int.MinValue.
        /// </summary>
        public override int GetPriorityLevel()
        {
            return -10000;
        }

        public override TYPE GetActionType()
        {
            return TYPE.FIGHT;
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
