/*
 * Timeline step that adds an awakening-reset entry to the exploration event dialog. It gets a
 * UIReward from UIExploEvent, sets the exploration-event game context on it, then calls
 * SetRewardAwakeningReset, which takes no value.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardAwakeningReset : Step 
    {
        public StepUIDungeonEventDialogAddRewardAwakeningReset() 
        {
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardAwakeningReset();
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
