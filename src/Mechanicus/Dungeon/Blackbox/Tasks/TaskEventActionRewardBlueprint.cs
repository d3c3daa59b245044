/*
 * Reward task that unlocks one blueprint for the squad; with no squad or no blueprint nothing is
 * unlocked or listed.
 */
using System.Collections;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Unlocks a blueprint for the Ark's forge.
	/// </summary>
	public class TaskEventActionRewardBlueprint : TaskEventActionReward, ITaskInstant
	{
		private readonly Blueprint blueprint;

		public TaskEventActionRewardBlueprint(DungeonEventDialogActionRewardBlueprint action, Blueprint blueprint) : base(action)
		{
			this.blueprint = blueprint;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || blueprint == null)
			{
				yield break;
			}

			// The unlock goes through an action on the squad's player node, while the step only
			// lists the blueprint among the dialog's rewards.
			AddAction(new ActionNodePlayerUnlockBlueprint(mechanicus, blueprint));
			AppendStep(new StepUIDungeonEventDialogAddRewardBlueprint(blueprint));
		}
	}
}
