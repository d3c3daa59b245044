/*
 * Timeline step that adds a heal entry for one destroyable node to the exploration event dialog.
 * Start gets a UIReward from UIExploEvent and binds it to the exploration-event context before
 * setting the amount and the node on it.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardHeal : Step 
    {
        private readonly INodeDestroyable nodeDestroyable;
        private readonly int value;

        public StepUIDungeonEventDialogAddRewardHeal(INodeDestroyable nodeDestroyable, int value)
        {
            this.nodeDestroyable = nodeDestroyable;
            this.value = value;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            // The argument order differs from the constructor: SetRewardHeal takes the amount
            // first and the INodeDestroyable second.
            reward.SetRewardHeal(value, nodeDestroyable);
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
