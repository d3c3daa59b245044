/*
 * Timeline step that adds a canticle entry to the exploration event dialog. Start gets a UIReward
 * from UIExploEvent, binds it to the exploration-event game context, then passes the stored
 * Canticle to SetRewardCanticle. Update returns true at once, so the step adds no delay.
 */
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardCanticle : Step 
    {
        private readonly Canticle canticle;
		private readonly int progress;

		public StepUIDungeonEventDialogAddRewardCanticle(Canticle canticle, int progress)
        {
			this.canticle = canticle;
			this.progress = progress;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
			reward.SetRewardCanticle(canticle);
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
