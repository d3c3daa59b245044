/*
 * Dialog choice that starts TaskEventActionFight with itself, so the task can read the room
 * template override and the nested victory actions.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionFight : DungeonEventDialogAction
    {
        /// <summary>
        /// When false, the inspector hides template.
        /// </summary>
        public bool overrideTemplate;

        [ShowIf("overrideTemplate", true)]
        public RoomTemplateData.TEMPLATE template;

        /// <summary>
        /// Nested actions stored on this action; GetActions does not look inside them.
        /// </summary>
        public List<DungeonEventDialogAction> victoryActions = new List<DungeonEventDialogAction>();

        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionFight(this);
        }

        public override int GetPriorityLevel()
        {
            return -100;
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
