/*
 * Timeline step that adds a target-kill entry to the exploration event dialog. Start gets a
 * UIReward from UIExploEvent, binds it to the exploration-event game context, then passes the
 * stored entity type and number to SetRewardTargetKilled. The step finishes on its first Update.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogAddRewardTargetKill : Step 
    {
        private EntityDataBase.TYPE targetType;
        private int number;

        public StepUIDungeonEventDialogAddRewardTargetKill(EntityDataBase.TYPE targetType, int number)
        {
            this.targetType = targetType;
            this.number = number;
        }

        public override void Start()
        {
            UIReward reward = UIManager.GetUI<UIExploEvent>().CreateReward();
			reward.SetGameContext(Contexts.GameContextExplorationEvent.Instance);
            reward.SetRewardTargetKilled(targetType, number);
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
