using System;
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// What the dungeon interface reports: its buttons and panels dispatch these signals and the
	/// input interpreters listen to them while their context is enabled, so a click reaches the
	/// tasks through the same interpreter events as a key or a gamepad button.
	/// </summary>
	public static class InputEvents
	{
		//------------------------------------------------------------------------------------------
		// Signals
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// Base of the signals: every signal is listed, so Clean can empty them all.
		/// </summary>
		public abstract class SignalBase
		{
			protected SignalBase()
			{
				signals.Add(this);
			}

			/// <summary>
			/// Removes every listener.
			/// </summary>
			public abstract void Clear();
		}

		/// <summary>
		/// A signal keeps its listeners in the order they came; a listener is kept once, and
		/// listeners added or removed during a dispatch only count from the next one.
		/// </summary>
		public class Signal : SignalBase
		{
			private readonly List<Action> listeners = new List<Action>();

			public void Listen(Action listener)
			{
				if (listener != null && !listeners.Contains(listener))
				{
					listeners.Add(listener);
				}
			}

			public void Unlisten(Action listener)
			{
				listeners.Remove(listener);
			}

			public void Dispatch()
			{
				foreach (Action listener in listeners.ToArray())
				{
					listener();
				}
			}

			public override void Clear()
			{
				listeners.Clear();
			}
		}

		public class Signal<T> : SignalBase
		{
			private readonly List<Action<T>> listeners = new List<Action<T>>();

			public void Listen(Action<T> listener)
			{
				if (listener != null && !listeners.Contains(listener))
				{
					listeners.Add(listener);
				}
			}

			public void Unlisten(Action<T> listener)
			{
				listeners.Remove(listener);
			}

			public void Dispatch(T value)
			{
				foreach (Action<T> listener in listeners.ToArray())
				{
					listener(value);
				}
			}

			public override void Clear()
			{
				listeners.Clear();
			}
		}

		/// <summary>
		/// The second value may be left out; it is then its type's default.
		/// </summary>
		public class Signal<T1, T2> : SignalBase
		{
			private readonly List<Action<T1, T2>> listeners = new List<Action<T1, T2>>();

			public void Listen(Action<T1, T2> listener)
			{
				if (listener != null && !listeners.Contains(listener))
				{
					listeners.Add(listener);
				}
			}

			public void Unlisten(Action<T1, T2> listener)
			{
				listeners.Remove(listener);
			}

			public void Dispatch(T1 value1, T2 value2 = default(T2))
			{
				foreach (Action<T1, T2> listener in listeners.ToArray())
				{
					listener(value1, value2);
				}
			}

			public override void Clear()
			{
				listeners.Clear();
			}
		}

		// Declared before the signals, which add themselves to it when they are made.
		private static readonly List<SignalBase> signals = new List<SignalBase>();

		//------------------------------------------------------------------------------------------
		// Menu and battle flow
		//------------------------------------------------------------------------------------------

		public static readonly Signal OnBtnMenuClicked = new Signal();
		public static readonly Signal OnBtnSkipTutorial = new Signal();
		public static readonly Signal OnBtnSkipBattle = new Signal();
		public static readonly Signal OnBtnMissionCancel = new Signal();

		//------------------------------------------------------------------------------------------
		// Units and skills
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// A unit of the roster was clicked.
		/// </summary>
		public static readonly Signal<INodePlayable> OnBtnNodePlayableClicked = new Signal<INodePlayable>();

		public static readonly Signal<ISkill> OnBtnSkillPointerEnter = new Signal<ISkill>();
		public static readonly Signal<ISkill> OnBtnSkillPointerExit = new Signal<ISkill>();

		/// <summary>
		/// A skill that is prepared before it runs was clicked, with whether its button could be
		/// used.
		/// </summary>
		public static readonly Signal<ISkill, bool> OnBtnSkillPrepareClicked = new Signal<ISkill, bool>();

		/// <summary>
		/// A skill that runs at once was clicked; the flag tells that it comes from its preparation
		/// panel.
		/// </summary>
		public static readonly Signal<ISkill, bool> OnBtnSkillExecuteClicked = new Signal<ISkill, bool>();

		public static readonly Signal OnBtnDelayTurnClicked = new Signal();
		public static readonly Signal OnBtnEndTurnClicked = new Signal();

		/// <summary>
		/// Asks to finish the turn: delayed when it may be, ended otherwise.
		/// </summary>
		public static readonly Signal OnBtnFinishTurnClicked = new Signal();

		/// <summary>
		/// Opens or closes the skill bar for the gamepad.
		/// </summary>
		public static readonly Signal OnGamepadSkillBarToggle = new Signal();

		public static readonly Signal<ITurnEntity> OnTimelineTurnEntityPointerEnter = new Signal<ITurnEntity>();
		public static readonly Signal<ITurnEntity> OnTimelineTurnEntityPointerExit = new Signal<ITurnEntity>();

		public static readonly Signal OnDispatchNoosphereClickDown = new Signal();
		public static readonly Signal OnDispatchNoosphereClickUp = new Signal();

		//------------------------------------------------------------------------------------------
		// Deployment
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// The deployment is validated: the battle may start.
		/// </summary>
		public static readonly Signal OnBtnValidateSpawnClicked = new Signal();

		public static readonly Signal OnBtnReinforcementClicked = new Signal();

		//------------------------------------------------------------------------------------------
		// Camera
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// A camera button asks to turn the view by the angle, in degrees.
		/// </summary>
		public static readonly Signal<float> OnBtnRotateCameraClicked = new Signal<float>();

		//------------------------------------------------------------------------------------------
		// Exploration
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// The player asks to start an event of the room.
		/// </summary>
		public static readonly Signal<INodeDungeonEvent> OnEventTriggered = new Signal<INodeDungeonEvent>();

		/// <summary>
		/// The event panel is closed on the event.
		/// </summary>
		public static readonly Signal<INodeDungeonEvent> OnEventCloseTriggered = new Signal<INodeDungeonEvent>();

		public static readonly Signal<DungeonEventDialogActionInfo> OnDialogEventActionTriggered = new Signal<DungeonEventDialogActionInfo>();

		/// <summary>
		/// The closing message of the expedition is acknowledged.
		/// </summary>
		public static readonly Signal OnDialogEventEndActionTriggered = new Signal();

		public static readonly Signal OnCanticleOpenTriggered = new Signal();

		public static readonly Signal OnBtnContinueNecronAwakeningClicked = new Signal();

		//------------------------------------------------------------------------------------------
		// Methods
		//------------------------------------------------------------------------------------------

		/// <summary>
		/// Removes the listeners of every signal. Interpreters enabled at that moment listen again
		/// the next time they are enabled.
		/// </summary>
		public static void Clean()
		{
			foreach (SignalBase signal in signals)
			{
				signal.Clear();
			}
		}
	}
}
