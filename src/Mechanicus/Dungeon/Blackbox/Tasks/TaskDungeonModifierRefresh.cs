using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Gives the Necrons a modifier for every alarm level the awakening gauge has reached and that
	/// has none yet: each one is drawn at random among the modifiers not already active. Levels
	/// left behind when the gauge goes down keep their modifier.
	/// </summary>
	public class TaskDungeonModifierRefresh : Task, ITaskInstant
	{
		public TaskDungeonModifierRefresh()
		{
		}

		public override IEnumerator Execute()
		{
			if (!SearchDungeonConstraints.AwakeningGaugeActive() || DungeonManager.dungeonAwakeGauge == null)
			{
				yield break;
			}

			MissionLibrary missionLibrary = AssetLibrary.Get<MissionLibrary>();
			DungeonModifierConfig config = missionLibrary != null ? missionLibrary.modifiers : null;
			if (config == null)
			{
				yield break;
			}

			int currentIndex = DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevelIndex();
			for (int index = 1; index <= currentIndex; index++)
			{
				AWAKE_LEVEL level = (AWAKE_LEVEL) index;
				if (DungeonManager.GetDungeonModifier(level) != null)
				{
					continue;
				}

				DungeonModifier modifier = config.GetRandom(DungeonManager.GetModifiers());
				if (modifier == null)
				{
					yield break;
				}

				yield return Execute(new TaskDungeonModifierActivate(modifier, level));
			}
		}
	}
}
