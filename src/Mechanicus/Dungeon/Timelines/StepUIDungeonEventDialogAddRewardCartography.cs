/*
 * Timeline step that adds a cartography entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event context, then passes the
 * ROOMTILE_REVEAL value captured at construction to SetRewardCartography. The step finishes on its
 * first Update.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardCartography : Step 
    {
        private DungeonEventDialogAction.ROOMTILE_REVEAL reveal;

        public StepUIDungeonEventDialogAddRewardCartography(DungeonEventDialogAction.ROOMTILE_REVEAL reveal)
        {
            this.reveal = reveal;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardCartography(reveal);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
