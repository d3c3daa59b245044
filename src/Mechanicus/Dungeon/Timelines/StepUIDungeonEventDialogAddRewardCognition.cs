using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Timeline step that adds a cognition entry to the exploration event dialog. Start gets a
    /// UIReward from UIExploEvent, binds it to the exploration-event game context, then fills it
    /// with the stored value and malus flag.
    /// </summary>
    public class StepUIDungeonEventDialogAddRewardCognition : Step 
    {
        private readonly int value;
        /// <summary>
        /// Defaults to false and is passed unchanged as the second argument of SetRewardCognition.
        /// </summary>
        private bool malus;

        public StepUIDungeonEventDialogAddRewardCognition(int value, bool malus = false)
        {
            this.value = value;
            this.malus = malus;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardCognition(value, malus);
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
