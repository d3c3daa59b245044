/*
 * Timeline step that adds an initiative entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent through CreateReward, binds it to the exploration-event game context,
 * then fills it with the stored value and malus flag.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogSetRewardInitiative : Step 
    {
        private readonly int value;
        /// <summary>
        /// Defaults to false and is passed unchanged as the second argument of SetRewardInitiative.
        /// </summary>
        private bool malus;

        public StepUIDungeonEventDialogSetRewardInitiative(int value, bool malus = false)
        {
            this.value = value;
            this.malus = malus;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardInitiative(value, malus);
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
