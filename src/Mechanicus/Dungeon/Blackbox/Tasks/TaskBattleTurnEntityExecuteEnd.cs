using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.YieldInstruction;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Ends the current entry of the turn order and plays the next one. A unit's turn ends with its
	/// end-of-turn buffs; the battle is checked before the next entry is played, so a turn that
	/// decided the battle hands over to the victory or defeat instead.
	/// </summary>
	public class TaskBattleTurnEntityExecuteEnd : Task
	{
		public TaskBattleTurnEntityExecuteEnd()
		{
		}

		public override IEnumerator Execute()
		{
			TurnManager turnManager = BattleManager.TurnManager;
			if (turnManager == null)
			{
				yield break;
			}

			yield return WaitUntilTimelineEmpty.Default;

			TurnEntityControllable turnEntityControllable = turnManager.GetCurrentTurnEntity() as TurnEntityControllable;
			if (turnEntityControllable != null && turnEntityControllable.NodeControllable != null)
			{
				INodeControllable nodeControllable = turnEntityControllable.NodeControllable;

				// The AI ends its turn through TaskINodeControllableEndTurn, which already resets the
				// unit's turn; a unit of the local player is reset here.
				if (nodeControllable.GetPlayer() != null && nodeControllable.GetPlayer().isControllable)
				{
					AddAction(new ActionINodeControllableTurnEnd(nodeControllable));
				}

				yield return Execute(new TaskINodeBuffableEndTurn(nodeControllable as INodeBuffable));
			}

			bool isEnd = false;
			yield return Execute(new TaskBattleCheckEnd(ended =>
			{
				isEnd = ended;
				return Nothing();
			}));
			if (isEnd)
			{
				yield break;
			}

			turnManager.Next();
			AppendStep(new StepUITurnEntitiesRefresh());

			yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
		}

		private static IEnumerator Nothing()
		{
			yield break;
		}
	}
}
