/*
 * Reward action of type BONUS that hands its ROOMTILE_REVEAL choice to
 * TaskEventActionRewardCartography.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Data.DungeonEvents
{
    [System.Serializable]
    public class DungeonEventDialogActionRewardCartography : DungeonEventDialogActionReward
    {
        public DungeonEventDialogAction.ROOMTILE_REVEAL roomTileReveal;
        
        public DungeonEventDialogActionRewardCartography()
        {
            priorityLevel = -10;
        }
        
        /// <summary>
        /// Hides quality in the inspector; ShowMultiplier below hides the multiplier field too.
        /// </summary>
        protected override bool ShowQuality()
        {
            return false;
        }

        protected override bool ShowMultiplier()
        {
            return false;
        }

        public override ITaskDialogActionTrigger GetTaskTrigger()
        {
            return new TaskEventActionRewardCartography(this, roomTileReveal);
        }

        public override TYPE GetActionType()
        {
            return TYPE.BONUS;
        }

        /// <summary>
        /// Offered while at least one room tile on the current map has revealEvent false; with
        /// every tile revealed, or no tiles, it returns false.
        /// </summary>
        public override bool CanReward()
        {
            foreach (var tile in DungeonManager.map.GetRoomTiles())
            {
                if (tile.GetRoomTileData().revealEvent == false)
                {
                    return true;
                }
            }

            return false;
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
