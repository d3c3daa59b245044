using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Plays the current entry of the turn order: a unit's turn starts (begin-turn buffs, then
	/// human or AI control), a timed buff runs one of its turns down, and the end-of-turn entry
	/// closes the full turn and opens the next one. Before the first full turn (right after the
	/// deployment) the first full turn is opened first.
	/// </summary>
	public class TaskBattleTurnEntityExecuteCurrent : Task
	{
		public TaskBattleTurnEntityExecuteCurrent()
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
			if (turnEntity == null)
			{
				yield return BeginFullTurn();
				turnEntity = turnManager.GetCurrentTurnEntity();
				if (turnEntity == null)
				{
					yield break;
				}
			}

			AppendStep(new StepUITurnEntitiesRefresh());

			if (turnManager.IsEndTurn(turnEntity))
			{
				yield return EndFullTurn(turnManager);
				yield break;
			}

			TurnEntityTimelineBuff turnEntityTimelineBuff = turnEntity as TurnEntityTimelineBuff;
			if (turnEntityTimelineBuff != null)
			{
				yield return PlayTimelineBuff(turnManager, turnEntityTimelineBuff);
				yield break;
			}

			TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
			if (turnEntityControllable != null)
			{
				yield return PlayControllable(turnEntityControllable);
				yield break;
			}

			// An entry of an unknown kind has nothing to play.
			yield return Execute(new TaskBattleTurnEntityExecuteEnd());
		}

		/// <summary>
		/// The unit's begin-turn buffs run once per full turn: a turn that was delayed already ran
		/// them when it first came up. A unit knocked out on the battlefield keeps its turn, in
		/// which its buffs for the dead (reanimation) fire and its revive countdown runs; it acts
		/// again from its next turn.
		/// </summary>
		private IEnumerator PlayControllable(TurnEntityControllable turnEntity)
		{
			INodeControllable nodeControllable = turnEntity.NodeControllable;
			if (nodeControllable == null || !SearchINodeControllableConstraints.ActiveAlive(nodeControllable))
			{
				INodeDestroyable knockedOut = nodeControllable as INodeDestroyable;
				if (knockedOut != null && !turnEntity.IsDelayed && SearchINodeControllableConstraints.Active(nodeControllable) && SearchAllConstraints.Dead(knockedOut))
				{
					yield return Execute(new TaskINodeBuffableBeginTurn(nodeControllable as INodeBuffable));
					yield return Execute(new TaskBattleRevive(knockedOut));
				}

				yield return Execute(new TaskBattleTurnEntityExecuteEnd());
				yield break;
			}

			if (!turnEntity.IsDelayed)
			{
				yield return Execute(new TaskINodeBuffableBeginTurn(nodeControllable as INodeBuffable));

				// A begin-turn trigger (burn, acid...) may have killed the unit.
				if (!SearchINodeControllableConstraints.ActiveAlive(nodeControllable))
				{
					yield return Execute(new TaskBattleTurnEntityExecuteEnd());
					yield break;
				}
			}

			yield return Execute(new TaskINodeControllableBeginTurn(nodeControllable));

			if (nodeControllable.GetPlayer() != null && nodeControllable.GetPlayer().isControllable)
			{
				yield return Execute(new TaskBattleTurnPlayMe(nodeControllable));
			}
			else
			{
				yield return Execute(new TaskBattleTurnPlayAi(nodeControllable));
			}
		}

		/// <summary>
		/// A timed buff loses a turn each time its entry comes up; with none left the entry leaves
		/// the turn order and the buff is taken off its unit.
		/// </summary>
		private IEnumerator PlayTimelineBuff(TurnManager turnManager, TurnEntityTimelineBuff turnEntity)
		{
			if (turnEntity.DecreaseTurn())
			{
				INodeBuffable nodeBuffable = turnEntity.NodeBuffable;
				Buff buff = turnEntity.Buff;
				turnManager.Remove(turnEntity);

				if (nodeBuffable != null && buff != null)
				{
					yield return Execute(new TaskINodeBuffableRemove(nodeBuffable, buff, buff.instanceNumber));
				}

				AppendStep(new StepUITurnEntitiesRefresh());
			}

			yield return Execute(new TaskBattleTurnEntityExecuteEnd());
		}

		/// <summary>
		/// Every unit in play runs its end-of-full-turn buffs, the battle is checked (a buff may
		/// have decided it), then the next full turn starts with its first entry.
		/// </summary>
		private IEnumerator EndFullTurn(TurnManager turnManager)
		{
			foreach (INodeBuffable nodeBuffable in SearchINodeBuffableFactory.GetAllActive())
			{
				yield return Execute(new TaskINodeBuffableEndFullTurn(nodeBuffable));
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

			// With the end-of-turn entry as the only one left, a new full turn would play nothing
			// but itself again.
			if (turnManager.Count <= 1)
			{
				yield break;
			}

			yield return BeginFullTurn();
			yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
		}

		/// <summary>
		/// A full turn opens, then its Mechanicus phase: the techpriests collect the cognition of
		/// the sources in their noosphere.
		/// </summary>
		private IEnumerator BeginFullTurn()
		{
			yield return Execute(new TaskBattleFullTurnBegin());
			yield return Execute(new TaskBattleCollectTacticalPoint());
		}

		private static IEnumerator Nothing()
		{
			yield break;
		}
	}
}
