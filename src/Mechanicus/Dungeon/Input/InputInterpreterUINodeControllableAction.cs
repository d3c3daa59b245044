/*
 * Turns interface signals and raw keys into twelve events for the player's unit. Two routes feed
 * them: SetupBindings ties raw keys to private handlers, and EnableDependencies subscribes
 * handlers to the shared InputEvents channels, which DisableDependencies removes again. Each
 * handler only re-raises its own public event with the arguments it received, so an event with no
 * subscriber is dropped silently. The finish-turn and gamepad skill bar handlers are reached both
 * by a key and by an InputEvents channel, so a subscriber cannot tell which route fired.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Orders given to the player's unit through the interface: the skill buttons (hover, prepare,
	/// execute), the skill shortcuts, the turn buttons, the turn order bar, and the right click that
	/// cancels what is being prepared.
	/// </summary>
	public class InputInterpreterUINodeControllableAction : InputInterpreter
	{
		/// <summary>
		/// The skill shortcut keys, in the order of the slots of the skill bar they use.
		/// </summary>
		public static readonly InputEnum.RAW[] SKILL_SHORTCUTS =
		{
			InputEnum.RAW.ACTION_MELEE,
			InputEnum.RAW.ACTION_RANGE_1,
			InputEnum.RAW.ACTION_RANGE_2,
			InputEnum.RAW.ACTION_SERVOSKULL,
			InputEnum.RAW.ACTION_BACKPACK_1,
			InputEnum.RAW.ACTION_BACKPACK_2,
			InputEnum.RAW.ACTION_MECHADENDRITE_1,
			InputEnum.RAW.ACTION_MECHADENDRITE_2,
			InputEnum.RAW.ACTION_SKILL_1,
			InputEnum.RAW.ACTION_SKILL_2
		};

		public event Action<ISkill> OnBtnSkillPointerEnter;
		public event Action<ISkill> OnBtnSkillPointerExit;
		/// <summary>
		/// The bool of the prepare and execute events is passed on from InputEvents unchanged; the
		/// handlers name it interactable and hasPrepare respectively.
		/// </summary>
		public event Action<ISkill, bool> OnBtnSkillPrepareClicked;
		public event Action<ISkill, bool> OnBtnSkillExecuteClicked;

		/// <summary>
		/// A skill shortcut was pressed, with the index of its slot in the skill bar.
		/// </summary>
		public event Action<int> OnActionSkill;

		public event Action OnBtnDelayTurnClicked;
		public event Action OnBtnEndTurnClicked;
		public event Action OnBtnFinishTurnClicked;

		public event Action<ITurnEntity> OnTimelineTurnEntityPointerEnter;
		public event Action<ITurnEntity> OnTimelineTurnEntityPointerExit;

		public event Action OnGamepadSkillBarToggle;

		/// <summary>
		/// Right click released, when the press was not made over the interface.
		/// </summary>
		public event Action OnCancel;

		/// <summary>
		/// Drops the subscribers of all twelve public events; the InputEvents subscriptions stay
		/// until DisableDependencies runs.
		/// </summary>
		public override void CleanEvents()
		{
			OnBtnSkillPointerEnter = null;
			OnBtnSkillPointerExit = null;
			OnBtnSkillPrepareClicked = null;
			OnBtnSkillExecuteClicked = null;
			OnActionSkill = null;
			OnBtnDelayTurnClicked = null;
			OnBtnEndTurnClicked = null;
			OnBtnFinishTurnClicked = null;
			OnTimelineTurnEntityPointerEnter = null;
			OnTimelineTurnEntityPointerExit = null;
			OnGamepadSkillBarToggle = null;
			OnCancel = null;
		}

		protected override void SetupBindings()
		{
			for (int i = 0; i < SKILL_SHORTCUTS.Length; i++)
			{
				// A copy of the loop counter so each lambda keeps its own slot; capturing i itself
				// would give every shortcut the value 10 once the loop ends.
				int index = i;
				// ACTION_BACKPACK_1 sits at position 4 of the array, so pressing it raises
				// OnActionSkill(4).
				AddActionCallback(SKILL_SHORTCUTS[i], () => ActionSkill(index));
			}

			// The delay-end-turn key goes to the finish-turn handler, the same one the finish
			// button's InputEvents channel reaches, not to BtnDelayTurnClicked.
			AddActionCallback(InputEnum.RAW.DELAY_END_TURN, BtnFinishTurnClicked);
			AddActionCallback(InputEnum.RAW.RIGHT_CLICK_UP, Cancel);
			AddActionCallback(InputEnum.RAW.CENTER_2, GamepadSkillBarToggle);
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			InputEvents.OnBtnSkillPointerEnter.Listen(BtnSkillPointerEnter);
			InputEvents.OnBtnSkillPointerExit.Listen(BtnSkillPointerExit);
			InputEvents.OnBtnSkillPrepareClicked.Listen(BtnSkillPrepareClicked);
			InputEvents.OnBtnSkillExecuteClicked.Listen(BtnSkillExecuteClicked);
			InputEvents.OnBtnDelayTurnClicked.Listen(BtnDelayTurnClicked);
			InputEvents.OnBtnEndTurnClicked.Listen(BtnEndTurnClicked);
			InputEvents.OnBtnFinishTurnClicked.Listen(BtnFinishTurnClicked);
			InputEvents.OnTimelineTurnEntityPointerEnter.Listen(TimelineTurnEntityPointerEnter);
			InputEvents.OnTimelineTurnEntityPointerExit.Listen(TimelineTurnEntityPointerExit);
			InputEvents.OnGamepadSkillBarToggle.Listen(GamepadSkillBarToggle);
		}

		/// <summary>
		/// Removes, one for one, the ten listeners added in EnableDependencies, using the same
		/// method groups.
		/// </summary>
		protected override void DisableDependencies()
		{
			InputEvents.OnBtnSkillPointerEnter.Unlisten(BtnSkillPointerEnter);
			InputEvents.OnBtnSkillPointerExit.Unlisten(BtnSkillPointerExit);
			InputEvents.OnBtnSkillPrepareClicked.Unlisten(BtnSkillPrepareClicked);
			InputEvents.OnBtnSkillExecuteClicked.Unlisten(BtnSkillExecuteClicked);
			InputEvents.OnBtnDelayTurnClicked.Unlisten(BtnDelayTurnClicked);
			InputEvents.OnBtnEndTurnClicked.Unlisten(BtnEndTurnClicked);
			InputEvents.OnBtnFinishTurnClicked.Unlisten(BtnFinishTurnClicked);
			InputEvents.OnTimelineTurnEntityPointerEnter.Unlisten(TimelineTurnEntityPointerEnter);
			InputEvents.OnTimelineTurnEntityPointerExit.Unlisten(TimelineTurnEntityPointerExit);
			InputEvents.OnGamepadSkillBarToggle.Unlisten(GamepadSkillBarToggle);
		}

		/// <summary>
		/// Enter and exit are separate events, each passing the skill under the pointer, so a
		/// subscriber pairs them itself.
		/// </summary>
		private void BtnSkillPointerEnter(ISkill skill)
		{
			OnBtnSkillPointerEnter?.Invoke(skill);
		}

		private void BtnSkillPointerExit(ISkill skill)
		{
			OnBtnSkillPointerExit?.Invoke(skill);
		}

		private void BtnSkillPrepareClicked(ISkill skill, bool interactable)
		{
			OnBtnSkillPrepareClicked?.Invoke(skill, interactable);
		}

		private void BtnSkillExecuteClicked(ISkill skill, bool hasPrepare)
		{
			OnBtnSkillExecuteClicked?.Invoke(skill, hasPrepare);
		}

		/// <summary>
		/// The index runs from 0 to SKILL_SHORTCUTS.Length minus one (0 to 9) and is passed on
		/// without being checked against the skills the bar holds.
		/// </summary>
		private void ActionSkill(int index)
		{
			OnActionSkill?.Invoke(index);
		}

		private void BtnDelayTurnClicked()
		{
			OnBtnDelayTurnClicked?.Invoke();
		}

		private void BtnEndTurnClicked()
		{
			OnBtnEndTurnClicked?.Invoke();
		}

		private void BtnFinishTurnClicked()
		{
			OnBtnFinishTurnClicked?.Invoke();
		}

		private void TimelineTurnEntityPointerEnter(ITurnEntity turnEntity)
		{
			OnTimelineTurnEntityPointerEnter?.Invoke(turnEntity);
		}

		private void TimelineTurnEntityPointerExit(ITurnEntity turnEntity)
		{
			OnTimelineTurnEntityPointerExit?.Invoke(turnEntity);
		}

		private void GamepadSkillBarToggle()
		{
			OnGamepadSkillBarToggle?.Invoke();
		}

		/// <summary>
		/// Fires on the release of the right button, from the RIGHT_CLICK_UP binding, not on the
		/// press.
		/// </summary>
		private void Cancel()
		{
			OnCancel?.Invoke();
		}
	}
}
