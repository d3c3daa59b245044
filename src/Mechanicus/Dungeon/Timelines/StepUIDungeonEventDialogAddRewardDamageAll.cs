/*
 * Timeline step that adds a damage-to-all entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event game context, then sets the stored
 * amount through SetRewardDamageAll.
 */
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardDamageAll : Step 
    {
        private readonly int value;

        public StepUIDungeonEventDialogAddRewardDamageAll(int value)
        {
            this.value = value;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardDamageAll(value);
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
