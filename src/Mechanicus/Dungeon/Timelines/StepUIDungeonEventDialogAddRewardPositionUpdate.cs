/*
 * Timeline step that adds a position-update entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event context, then calls
 * SetRewardPositionUpdate, which takes no value.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardPositionUpdate : Step 
    {
        public StepUIDungeonEventDialogAddRewardPositionUpdate() 
        {
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardPositionUpdate();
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
