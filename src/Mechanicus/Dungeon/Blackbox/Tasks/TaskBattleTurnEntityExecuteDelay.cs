using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.YieldInstruction;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Pushes the current unit's turn back to the end of the full turn, without ending it: its
	/// end-of-turn buffs do not run, and when it comes up again it goes on where it stopped. The
	/// next entry is played at once.
	/// </summary>
	public class TaskBattleTurnEntityExecuteDelay : Task
	{
		public TaskBattleTurnEntityExecuteDelay()
		{
		}

		public override IEnumerator Execute()
		{
			TurnManager turnManager = BattleManager.TurnManager;
			if (turnManager == null)
			{
				yield break;
			}

			ITurnEntity turnEntity = turnManager.GetCurrentTurnEntity();

			// Only a unit's turn that was not pushed back yet can be delayed; anything else ends.
			if (!(turnEntity is TurnEntityControllable) || turnEntity.IsDelayed)
			{
				yield return Execute(new TaskBattleTurnEntityExecuteEnd());
				yield break;
			}

			yield return WaitUntilTimelineEmpty.Default;

			turnManager.Delay(turnEntity);
			turnManager.Next();
			AppendStep(new StepUITurnEntitiesRefresh());

			yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
		}
	}
}
