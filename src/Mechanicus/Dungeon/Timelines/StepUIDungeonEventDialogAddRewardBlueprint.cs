/*
 * Timeline step that adds a blueprint entry to the exploration event dialog. Start gets a UIReward
 * from UIExploEvent, binds it to the exploration-event game context, then hands it the Blueprint
 * captured at construction; the step finishes on its first Update.
 */
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardBlueprint : Step 
    {
        private readonly Blueprint blueprint;

        public StepUIDungeonEventDialogAddRewardBlueprint(Blueprint blueprint)
        {
            this.blueprint = blueprint;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardBlueprint(blueprint);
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
