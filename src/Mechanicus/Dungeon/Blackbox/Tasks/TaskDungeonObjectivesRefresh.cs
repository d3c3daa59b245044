using System.Collections;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Redraws the objectives of the mission with where they stand now, and the room icons of the
	/// map, which show where the objectives' events wait.
	/// </summary>
	public class TaskDungeonObjectivesRefresh : TaskItem<Mission>, ITaskInstant
	{
		public TaskDungeonObjectivesRefresh(Mission mission) : base(mission)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null)
			{
				yield break;
			}

			AppendStep(new StepUIObjectivesRefreshMission());

			if (DungeonManager.map != null && DungeonManager.mission == item && !item.IsMissionDlcHeretek())
			{
				yield return Execute(new TaskExploRefreshRooms(DungeonManager.map));
			}
		}

		/// <summary>
		/// Whether the primary objective of the mission is reached.
		/// </summary>
		public static bool IsPrimaryObjectiveReached(Mission mission)
		{
			if (mission == null || mission.primaryObjective == null || mission.primaryObjective.GetObjective() == null)
			{
				return false;
			}

			return mission.primaryObjective.GetObjective().GetState() == Objective.STATE.SUCCESS;
		}
	}
}
