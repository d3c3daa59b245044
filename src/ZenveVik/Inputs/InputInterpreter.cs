using System;
using System.Collections.Generic;

namespace ZenveVik.Inputs
{
	/// <summary>
	/// Turns raw inputs into the game events of one kind of control. An interpreter belongs to one
	/// context: it binds its callbacks to raw inputs once, in SetupBindings, and only receives inputs
	/// while the context is enabled. EnableDependencies subscribes it to the other interpreters or
	/// event sources it needs, and DisableDependencies must remove exactly those handlers.
	/// A mouse press that starts over the UI is not passed on, nor its hold and release, so clicks
	/// on buttons never reach the world behind them.
	/// </summary>
	public abstract class InputInterpreter
	{
		protected InputContext context;

		private readonly Dictionary<InputEnum.RAW, List<Action>> actionCallbacks = new Dictionary<InputEnum.RAW, List<Action>>();
		private readonly Dictionary<InputEnum.RAW, List<Action<float>>> rangeCallbacks = new Dictionary<InputEnum.RAW, List<Action<float>>>();
		private readonly HashSet<InputEnum.RAW> pressesOverUi = new HashSet<InputEnum.RAW>();

		private bool isSetup;
		private bool isEnabled;

		/// <summary>
		/// Removes every listener of the interpreter's own events.
		/// </summary>
		public abstract void CleanEvents();

		/// <summary>
		/// Types of the interpreters this one listens to; the context adds them before this one.
		/// Null when there are none.
		/// </summary>
		public abstract IEnumerable<Type> GetDependencies();

		protected abstract void SetupBindings();

		protected abstract void EnableDependencies();

		protected abstract void DisableDependencies();

		/// <summary>
		/// Clears the state kept between inputs, when the interpreter stops receiving them.
		/// </summary>
		protected virtual void Reset()
		{
		}

		/// <summary>
		/// Binds the interpreter to its context; the bindings are made once.
		/// </summary>
		public void Initialize(InputContext context)
		{
			this.context = context;
			if (isSetup)
			{
				return;
			}

			isSetup = true;
			SetupBindings();
		}

		public void Enable()
		{
			if (isEnabled)
			{
				return;
			}

			isEnabled = true;
			EnableDependencies();
		}

		public void Disable()
		{
			if (!isEnabled)
			{
				return;
			}

			isEnabled = false;
			DisableDependencies();
			pressesOverUi.Clear();
			Reset();
		}

		protected void AddActionCallback(InputEnum.RAW raw, Action callback)
		{
			List<Action> callbacks;
			if (!actionCallbacks.TryGetValue(raw, out callbacks))
			{
				callbacks = new List<Action>();
				actionCallbacks[raw] = callbacks;
			}
			callbacks.Add(callback);
		}

		protected void AddRangeCallback(InputEnum.RAW raw, Action<float> callback)
		{
			List<Action<float>> callbacks;
			if (!rangeCallbacks.TryGetValue(raw, out callbacks))
			{
				callbacks = new List<Action<float>>();
				rangeCallbacks[raw] = callbacks;
			}
			callbacks.Add(callback);
		}

		/// <summary>
		/// Runs the callbacks bound to the input. overUi tells that the pointer was over the UI.
		/// </summary>
		public void TriggerInputAction(InputEnum.RAW raw, bool overUi = false)
		{
			if (!isEnabled)
			{
				return;
			}

			if (IsBlockedByUi(raw, overUi))
			{
				return;
			}

			List<Action> callbacks;
			if (!actionCallbacks.TryGetValue(raw, out callbacks))
			{
				return;
			}

			foreach (Action callback in callbacks.ToArray())
			{
				callback();
			}
		}

		public void TriggerInputRange(InputEnum.RAW raw, float value, bool overUi = false)
		{
			if (!isEnabled)
			{
				return;
			}

			List<Action<float>> callbacks;
			if (!rangeCallbacks.TryGetValue(raw, out callbacks))
			{
				return;
			}

			foreach (Action<float> callback in callbacks.ToArray())
			{
				callback(value);
			}
		}

		/// <summary>
		/// A press over the UI is dropped and remembered, and so are its hold and release; a press
		/// made over the world goes through until its release, wherever the pointer is then.
		/// </summary>
		private bool IsBlockedByUi(InputEnum.RAW raw, bool overUi)
		{
			InputEnum.RAW press;
			switch (raw)
			{
				case InputEnum.RAW.LEFT_CLICK_DOWN:
				case InputEnum.RAW.RIGHT_CLICK_DOWN:
				case InputEnum.RAW.MIDDLE_CLICK_DOWN:
					if (overUi)
					{
						pressesOverUi.Add(raw);
						return true;
					}
					pressesOverUi.Remove(raw);
					return false;
				case InputEnum.RAW.LEFT_CLICK:
				case InputEnum.RAW.LEFT_CLICK_UP:
					press = InputEnum.RAW.LEFT_CLICK_DOWN;
					break;
				case InputEnum.RAW.RIGHT_CLICK:
				case InputEnum.RAW.RIGHT_CLICK_UP:
					press = InputEnum.RAW.RIGHT_CLICK_DOWN;
					break;
				case InputEnum.RAW.MIDDLE_CLICK:
				case InputEnum.RAW.MIDDLE_CLICK_UP:
					press = InputEnum.RAW.MIDDLE_CLICK_DOWN;
					break;
				default:
					return false;
			}

			if (!pressesOverUi.Contains(press))
			{
				return false;
			}

			if (raw == InputEnum.RAW.LEFT_CLICK_UP || raw == InputEnum.RAW.RIGHT_CLICK_UP || raw == InputEnum.RAW.MIDDLE_CLICK_UP)
			{
				pressesOverUi.Remove(press);
			}
			return true;
		}
	}
}
