using System;
using System.Collections.Generic;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Camera orders from keys and buttons: panning while a pan key is held (once a frame),
	/// quarter turns, turns asked by a camera button, and zoom from the wheel or the keypad.
	/// </summary>
	public class InputInterpreterUICamera : InputInterpreter
	{
		/// <summary>
		/// Scroll given for one frame of a held keypad plus or minus.
		/// </summary>
		private const float KEYPAD_ZOOM_STEP = 0.1f;

		public event Action<float> OnBtnRotateCameraClicked;
		public event Action OnRotateNegative;
		public event Action OnRotatePositive;
		public event Action OnUpArrowDown;
		public event Action OnDownArrowDown;
		public event Action OnRightArrowDown;
		public event Action OnLeftArrowDown;

		/// <summary>
		/// Raised only for a scroll that moves: a still wheel reports nothing.
		/// </summary>
		public event Action<float> OnScroll;

		public override void CleanEvents()
		{
			OnBtnRotateCameraClicked = null;
			OnRotateNegative = null;
			OnRotatePositive = null;
			OnUpArrowDown = null;
			OnDownArrowDown = null;
			OnRightArrowDown = null;
			OnLeftArrowDown = null;
			OnScroll = null;
		}

		protected override void SetupBindings()
		{
			AddActionCallback(InputEnum.RAW.CAMERA_PAN_UP, UpArrowDown);
			AddActionCallback(InputEnum.RAW.CAMERA_PAN_DOWN, DownArrowDown);
			AddActionCallback(InputEnum.RAW.CAMERA_PAN_RIGHT, RightArrowDown);
			AddActionCallback(InputEnum.RAW.CAMERA_PAN_LEFT, LeftArrowDown);
			AddActionCallback(InputEnum.RAW.CAMERA_ROTATE_POSITIVE, RotatePositive);
			AddActionCallback(InputEnum.RAW.CAMERA_ROTATE_NEGATIVE, RotateNegative);
			AddActionCallback(InputEnum.RAW.KEY_KEYPAD_PLUS, ZoomIn);
			AddActionCallback(InputEnum.RAW.KEY_KEYPAD_MINUS, ZoomOut);
			AddRangeCallback(InputEnum.RAW.SCROLL, Scroll);
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			InputEvents.OnBtnRotateCameraClicked.Listen(BtnRotateCameraClicked);
		}

		protected override void DisableDependencies()
		{
			InputEvents.OnBtnRotateCameraClicked.Unlisten(BtnRotateCameraClicked);
		}

		private void BtnRotateCameraClicked(float angle)
		{
			OnBtnRotateCameraClicked?.Invoke(angle);
		}

		private void RotateNegative()
		{
			OnRotateNegative?.Invoke();
		}

		private void RotatePositive()
		{
			OnRotatePositive?.Invoke();
		}

		private void UpArrowDown()
		{
			OnUpArrowDown?.Invoke();
		}

		private void DownArrowDown()
		{
			OnDownArrowDown?.Invoke();
		}

		private void RightArrowDown()
		{
			OnRightArrowDown?.Invoke();
		}

		private void LeftArrowDown()
		{
			OnLeftArrowDown?.Invoke();
		}

		private void ZoomIn()
		{
			Scroll(KEYPAD_ZOOM_STEP);
		}

		private void ZoomOut()
		{
			Scroll(-KEYPAD_ZOOM_STEP);
		}

		private void Scroll(float value)
		{
			if (value == 0f)
			{
				return;
			}

			OnScroll?.Invoke(value);
		}
	}
}
