using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Opens a new full turn of the battle: the turn manager counts it, orders the turns again by
	/// initiative and makes the first one current; the turn bar is then redrawn.
	/// </summary>
	public class TaskBattleFullTurnNew : Task, ITaskInstant
	{
		public TaskBattleFullTurnNew()
		{
		}

		public override IEnumerator Execute()
		{
			if (BattleManager.TurnManager == null)
			{
				yield break;
			}

			BattleManager.TurnManager.NewTurn();

			AppendStep(new StepUITurnEntitiesRefresh());
		}

		protected override string AddToStringInfo()
		{
			return BattleManager.TurnManager != null ? "turn: " + BattleManager.TurnManager.GetTurnNumber() : string.Empty;
		}
	}
}
