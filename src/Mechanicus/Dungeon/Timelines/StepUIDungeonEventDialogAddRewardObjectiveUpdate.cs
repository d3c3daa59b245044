/*
 * Timeline step that adds an objective-update entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event context, then calls
 * SetRewardObjectiveUpdate, which takes no value.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardObjectiveUpdate : Step 
    {
        public StepUIDungeonEventDialogAddRewardObjectiveUpdate() 
        {
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardObjectiveUpdate();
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
