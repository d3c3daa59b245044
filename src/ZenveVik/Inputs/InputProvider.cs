using System;

namespace ZenveVik.Inputs
{
	/// <summary>
	/// Source of raw inputs for one kind of device. Each Tick, while active, ProvideInput reads the
	/// device and raises one event per input: actions for presses and releases, ranges for axes and
	/// positions. The over-UI flag tells whether the pointer was over the interface at that moment.
	/// </summary>
	public abstract class InputProvider
	{
		public event Action<InputEnum.RAW, bool> OnInputAction;
		public event Action<InputEnum.RAW, float, bool> OnInputRange;

		private bool isActive = true;

		/// <summary>
		/// Prepares what the provider keeps between frames; called once before the first Tick.
		/// </summary>
		public virtual void Init()
		{
		}

		public void SetActive(bool active)
		{
			isActive = active;
		}

		public void Tick()
		{
			if (!isActive)
			{
				return;
			}

			ProvideInput();
		}

		protected abstract void ProvideInput();

		protected void TriggerInputAction(InputEnum.RAW raw, bool triggerUiAction = false)
		{
			if (OnInputAction != null)
			{
				OnInputAction(raw, triggerUiAction);
			}
		}

		protected void TriggerInputRange(InputEnum.RAW raw, float value, bool triggerUiAction = false)
		{
			if (OnInputRange != null)
			{
				OnInputRange(raw, value, triggerUiAction);
			}
		}
	}
}
