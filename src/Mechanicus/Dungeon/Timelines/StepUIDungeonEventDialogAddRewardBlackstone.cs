/*
 * Timeline step that adds a blackstone entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event context, then sets the stored
 * amount on it.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardBlackstone : Step 
    {
        private readonly int value;

        public StepUIDungeonEventDialogAddRewardBlackstone(int value)
        {
            this.value = value;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            // The second argument is fixed to true here, whereas the awakening and cognition steps
            // pass a malus flag chosen by the caller in that position.
            reward.SetRewardBlackstone(value, true);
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
