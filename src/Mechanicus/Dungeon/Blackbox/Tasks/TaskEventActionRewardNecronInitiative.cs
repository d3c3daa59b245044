using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Decides which side plays first in the next battle: 1 the Necrons, -1 the squad, 0 the usual
	/// order by initiative.
	/// </summary>
	public class TaskEventActionRewardNecronInitiative : TaskEventActionReward, ITaskInstant
	{
		private readonly int initiative;

		public TaskEventActionRewardNecronInitiative(DungeonEventDialogActionRewardNecronInitiative action, int initiative) : base(action)
		{
			this.initiative = initiative;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null)
			{
				yield break;
			}

			mechanicus.data.necronInitiativeInNextBattle = Mathf.Clamp(initiative, -1, 1);

			// The Necrons playing first is a malus for the squad.
			AppendStep(new StepUIDungeonEventDialogSetRewardInitiative(initiative, initiative > 0));
		}
	}
}
