using System.Collections;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Ends a canticle sung in the battle: the buffs it gave the Mechanicus and the Necron sides
	/// are taken back and it leaves the canticles of the battle. It stays used for the mission.
	/// </summary>
	public class TaskCanticleDeactivate : TaskItem<Canticle>, ITaskInstant
	{
		public TaskCanticleDeactivate(Canticle canticle) : base(canticle)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null)
			{
				yield break;
			}

			yield return RemoveBuffs(DungeonManager.GetMechanicus(), Faction.TYPE.MECHANICUS);
			yield return RemoveBuffs(DungeonManager.GetNecron(), Faction.TYPE.NECRON);

			if (BattleManager.battleData != null)
			{
				BattleManager.battleData.canticles.Remove(item);
			}

			Canticle canticle = item;
			AppendStep(new StepCallMethod(() =>
			{
				UICanticleActive ui = UIManager.GetUI<UICanticleActive>();
				if (ui != null)
				{
					ui.RemoveCanticle(canticle);
				}
			}));
		}

		private IEnumerator RemoveBuffs(NodePlayer nodePlayer, Faction.TYPE faction)
		{
			if (nodePlayer == null)
			{
				yield break;
			}

			foreach (BuffPlayer buff in item.GetBuffs(faction))
			{
				if (buff == null)
				{
					continue;
				}

				yield return Execute(new TaskNodePlayerBuffRemove(nodePlayer, buff));
			}
		}
	}
}
