using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Gives the squad data (the blackstone the Ark is paid in), added to what it earned in the
	/// expedition and brought back to the Ark at its end.
	/// </summary>
	public class TaskEventActionRewardBlackstone : TaskEventActionReward, ITaskInstant
	{
		private readonly int value;

		public TaskEventActionRewardBlackstone(DungeonEventDialogActionRewardData action, int value) : base(action)
		{
			this.value = value;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || value <= 0)
			{
				yield break;
			}

			mechanicus.data.resourceData += value;

			AppendStep(new StepUIDungeonEventDialogAddRewardBlackstone(value));

			int arkData = SaveManager.Get() != null && SaveManager.Get().dataArk != null ? SaveManager.Get().dataArk.resources.data : 0;
			AppendStep(new StepUIResourceDataInitialize(arkData + mechanicus.data.resourceData));
		}
	}
}
