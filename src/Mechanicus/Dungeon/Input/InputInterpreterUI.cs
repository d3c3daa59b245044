/*
 * Turns key bindings and interface button events into this class's own events, which dungeon
 * contexts subscribe to. Escape and the center binding from SetupBindings, plus the interface
 * menu-button event, all reach BtnMenuClicked. EnableDependencies and DisableDependencies
 * subscribe and unsubscribe the same five handlers in matching pairs. CleanEvents drops the
 * subscribers of every public event.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Interface requests shared by the dungeon contexts: the pause menu (its button, Escape or the
	/// gamepad start button), the choices of that menu, and the roster buttons.
	/// </summary>
	public class InputInterpreterUI : InputInterpreter
	{
		public event Action OnBtnMenuClicked;
		public event Action OnSkipTutorial;
		public event Action OnSkipBattle;
		public event Action OnMissionCancel;

		/// <summary>
		/// Raised for roster units that can be controlled; others are not reported.
		/// </summary>
		public event Action<INodeControllable> OnBtnNodePlayableClicked;

		public override void CleanEvents()
		{
			OnBtnMenuClicked = null;
			OnSkipTutorial = null;
			OnSkipBattle = null;
			OnMissionCancel = null;
			OnBtnNodePlayableClicked = null;
		}

		protected override void SetupBindings()
		{
			// Both bindings share a handler with the listened menu-button event, so subscribers
			// cannot tell which input raised OnBtnMenuClicked.
			AddActionCallback(InputEnum.RAW.KEY_ESCAPE_DOWN, BtnMenuClicked);
			AddActionCallback(InputEnum.RAW.CENTER_1, BtnMenuClicked);
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			InputEvents.OnBtnMenuClicked.Listen(BtnMenuClicked);
			InputEvents.OnBtnSkipTutorial.Listen(SkipTutorial);
			InputEvents.OnBtnSkipBattle.Listen(SkipBattle);
			InputEvents.OnBtnMissionCancel.Listen(MissionCancel);
			InputEvents.OnBtnNodePlayableClicked.Listen(BtnNodePlayableClicked);
		}

		protected override void DisableDependencies()
		{
			InputEvents.OnBtnMenuClicked.Unlisten(BtnMenuClicked);
			InputEvents.OnBtnSkipTutorial.Unlisten(SkipTutorial);
			InputEvents.OnBtnSkipBattle.Unlisten(SkipBattle);
			InputEvents.OnBtnMissionCancel.Unlisten(MissionCancel);
			InputEvents.OnBtnNodePlayableClicked.Unlisten(BtnNodePlayableClicked);
		}

		private void BtnMenuClicked()
		{
			OnBtnMenuClicked?.Invoke();
		}

		private void SkipTutorial()
		{
			OnSkipTutorial?.Invoke();
		}

		private void SkipBattle()
		{
			OnSkipBattle?.Invoke();
		}

		private void MissionCancel()
		{
			OnMissionCancel?.Invoke();
		}

		private void BtnNodePlayableClicked(INodePlayable nodePlayable)
		{
			// The as cast yields null both for a null unit and for one that is not
			// INodeControllable, so both cases return without raising anything.
			INodeControllable nodeControllable = nodePlayable as INodeControllable;
			if (nodeControllable == null)
			{
				return;
			}

			OnBtnNodePlayableClicked?.Invoke(nodeControllable);
		}
	}
}
