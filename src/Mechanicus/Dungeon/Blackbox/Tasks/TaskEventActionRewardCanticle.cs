/*
 * Reward task that adds a canticle to the canticles owned in the Ark's save data, not to the
 * squad, and lists it in the dialog with the given progress value.
 */
using System.Collections;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Unlocks a canticle for good: it can be taken on the next expeditions.
	/// </summary>
	public class TaskEventActionRewardCanticle : TaskEventActionReward, ITaskInstant
	{
		private readonly Canticle canticle;

		private readonly int progress;

		public TaskEventActionRewardCanticle(DungeonEventDialogActionRewardCanticle action, Canticle canticle, int progress) : base(action)
		{
			this.canticle = canticle;
			this.progress = progress;
		}

		protected override IEnumerator Reward()
		{
			if (canticle == null || SaveManager.Get() == null || SaveManager.Get().dataArk == null)
			{
				yield break;
			}

			// The check keeps the owned list free of duplicates; an already unlocked canticle is
			// still listed in the dialog.
			if (!SaveManager.Get().dataArk.canticles.IsCanticleUnlocked(canticle))
			{
				SaveManager.Get().dataArk.canticles.owneds.Add(canticle);
			}

			AppendStep(new StepUIDungeonEventDialogAddRewardCanticle(canticle, progress));
		}
	}
}
