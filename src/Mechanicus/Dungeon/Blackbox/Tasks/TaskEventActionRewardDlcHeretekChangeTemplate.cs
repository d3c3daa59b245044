using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Decides the layout of the room the Heretek mission's battle is fought in, and with it the
	/// battle's objectives.
	/// </summary>
	public class TaskEventActionRewardDlcHeretekChangeTemplate : TaskEventActionReward, ITaskInstant
	{
		private readonly DungeonEventDialogActionRewardDlcHeretekChangeTemplate templateAction;

		public TaskEventActionRewardDlcHeretekChangeTemplate(DungeonEventDialogActionRewardDlcHeretekChangeTemplate action) : base(action)
		{
			this.templateAction = action;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || templateAction == null)
			{
				yield break;
			}

			mechanicus.data.dlcHeretekTemplate = templateAction.template;
			AppendStep(new StepUIDungeonEventDialogAddRewardObjectiveUpdate());
		}
	}
}
