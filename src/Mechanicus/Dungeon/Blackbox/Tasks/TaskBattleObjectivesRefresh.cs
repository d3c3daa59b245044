using System.Collections;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Redraws the battle objectives with their current state and progress.
	/// </summary>
	public class TaskBattleObjectivesRefresh : Task, ITaskInstant
	{
		public TaskBattleObjectivesRefresh()
		{
		}

		public override IEnumerator Execute()
		{
			AppendStep(new StepUIObjectivesRefreshBattle());
			yield break;
		}
	}
}
