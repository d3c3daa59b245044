/*
 * Drives the end-turn button for one controllable unit while the task is active. Activate shows
 * the button, letting CanDelay decide whether delay is offered, and subscribes the same handlers
 * in both the unit-control and skill-control input contexts. Deactivate disables the button and
 * removes those same subscriptions, so the two calls must come in pairs. Button clicks end or
 * delay the current turn by starting a blackbox routine. A gamepad cancel press starts and stops a
 * hold effect on the button.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Inputs;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskUIEndTurn : Task, ITaskSubMultiple, ITaskActive
	{
		private readonly INodeControllable nodeControllable;

		public TaskUIEndTurn(INodeControllable nodeControllable)
		{
			this.nodeControllable = nodeControllable;
		}

		/// <summary>
		/// Execute does nothing; the work happens in Activate, Deactivate and the input handlers.
		/// </summary>
		public override IEnumerator Execute() { yield break; }

		void ITaskActive.Activate()
		{
			// CanDelay is evaluated once here for the button's appearance; click handlers check it
			// again at click time.
			this.AppendStep(new StepUIBtnTurnEndTurnShow(CanDelay(nodeControllable)));
			

			Refresh();
			
			// listeners
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnDelayTurnClicked += OnBtnDelayTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnFinishTurnClicked += OnBtnFinishTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnEndTurnClicked += OnBtnEndTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnDownAction += OnGamepadDownAction;
			InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnUpAction += OnGamepadUpAction;
            
			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnDelayTurnClicked += OnBtnDelayTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnFinishTurnClicked += OnBtnFinishTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnEndTurnClicked += OnBtnEndTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDownAction += OnGamepadDownAction;
			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnUpAction += OnGamepadUpAction;

			// The no-more-action effect starts only if the unit has no actions left at activation
			// time.
			if (nodeControllable.HasNoMoreAction(true))
				AppendStep(new StepUIBtnTurnEndTurnStartNoMoreAction());
		}

		void ITaskActive.Deactivate()
		{
			this.AppendStep(new StepUIBtnTurnEndDisable());

			// listeners
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnDelayTurnClicked -= OnBtnDelayTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnFinishTurnClicked -= OnBtnFinishTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnEndTurnClicked -= OnBtnEndTurnClicked;
			InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnDownAction -= OnGamepadDownAction;
			InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnUpAction -= OnGamepadUpAction;

			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnDelayTurnClicked -= OnBtnDelayTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnFinishTurnClicked -= OnBtnFinishTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnEndTurnClicked -= OnBtnEndTurnClicked;
			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDownAction -= OnGamepadDownAction;
			InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnUpAction -= OnGamepadUpAction;
			// The no-more-action stop step is appended unconditionally, whether or not the effect
			// was started.
			AppendStep(new StepUIBtnTurnEndTurnStopNoMoreAction());
		}

		TaskConfig.SUBTASK_TYPE ITaskSub.GetSubTaskType() { return TaskConfig.SUBTASK_TYPE.UI; }

		public void Refresh()
		{
		}

		private void OnGamepadDownAction(ControllerManager.ACTION action)
		{
			switch (action)
			{
				case ControllerManager.ACTION.CANCEL:
					// Cancel presses act on the button only while the battle-control context for
					// the player is present; other gamepad actions are ignored.
					if (!GameContextSystem.HasContext(GameContextBattleControlMe.Instance)) return;
					AppendStep(new StepUIBtnTurnEndHoldStart());
					break;
			}
		}

		private void OnGamepadUpAction(ControllerManager.ACTION action)
		{
			switch (action)
			{
				case ControllerManager.ACTION.CANCEL:
					if (!GameContextSystem.HasContext(GameContextBattleControlMe.Instance)) return;
					AppendStep(new StepUIBtnTurnEndHoldStop());
					break;
			}
		}

		private void OnBtnFinishTurnClicked()
		{
			// The finish and delay buttons behave the same: they delay when allowed and otherwise
			// end the turn.
			if (!CanDelay(nodeControllable)) { EndTurn(); return; }

			DelayTurn();
		}

		private void OnBtnDelayTurnClicked()
		{
			if (!CanDelay(nodeControllable)) { EndTurn(); return; }

			DelayTurn();
		}

		private void OnBtnEndTurnClicked()
		{
			EndTurn();
		}

		/// <summary>
		/// Delay is allowed only if a current turn entity exists, it is not already delayed, and no
		/// enabled skill has been used. Move-tagged skills are checked by nbUse and all others by
		/// nbUseInTurn. For example, if a move skill has nbUse 0 and an attack has nbUseInTurn 1,
		/// the loop reaches the attack and returns false, so the turn ends instead.
		/// </summary>
		private static bool CanDelay(INodeControllable nodeControllable)
		{
			ITurnEntity te = BattleManager.TurnManager.GetCurrentTurnEntity();
			if (te == null) return false;
			// An entity that has already delayed cannot delay again this turn.
			if (te.IsDelayed) return false;

			foreach (ISkill skill in nodeControllable.GetSkills().GetEnabledSkills())
			{
				if (skill.GetBehaviourTag().Has(SkillBehaviourTag.TAG.MOVE))
				{
					if (skill.GetData().nbUse > 0) return false;
				}
				else
				{
					if (skill.GetData().nbUseInTurn > 0) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Both helpers start their turn task with StartBlackboxRoutine because they are called
		/// from input events, not from inside a running task.
		/// </summary>
		private void DelayTurn() { StartBlackboxRoutine(Execute(new TaskBattleTurnEntityExecuteDelay())); }

		private void EndTurn() { StartBlackboxRoutine(Execute(new TaskBattleTurnEntityExecuteEnd())); }
	}
}
