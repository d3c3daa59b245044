using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Brings the canticles of the battle on screen: those already sung (a loaded battle keeps
	/// their buffs on the players) are listed again, and when the battle's canticle was not chosen
	/// yet the picker opens with the canticles of the expedition not used so far.
	/// </summary>
	public class TaskCanticleInitialize : Task
	{
		public TaskCanticleInitialize()
		{
		}

		public override IEnumerator Execute()
		{
			if (BattleManager.battleData == null)
			{
				yield break;
			}

			List<Canticle> active = new List<Canticle>(BattleManager.battleData.canticles);
			AppendStep(new StepCallMethod(() =>
			{
				UICanticleActive ui = UIManager.GetUI<UICanticleActive>();
				if (ui == null)
				{
					return;
				}

				foreach (Canticle canticle in active)
				{
					ui.AddCanticle(canticle);
				}
			}));

			if (BattleManager.battleData.canticleChoose)
			{
				yield break;
			}

			List<Canticle> available = DungeonManager.canticles.FindAll(canticle => canticle != null && !DungeonManager.canticlesUsed.Contains(canticle));
			if (available.Count == 0)
			{
				BattleManager.battleData.canticleChoose = true;
				yield break;
			}

			yield return Execute(new TaskCanticleChoose(available, true));
		}
	}
}
