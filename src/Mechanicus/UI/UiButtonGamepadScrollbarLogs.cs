/*
 * On gamepad only, scrolls a Scrollbar to the grid row that holds InGridTransform. The first row
 * maps to 1, and later rows count down toward 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.GameSystems.Ui;

namespace Mechanicus.UI
{
	[RequireComponent(typeof(UiButton))]
	public class UiButtonGamepadScrollbarLogs: MonoBehaviour
	{
		private UiButton Button
		{
			get
			{
				if(refButton == null)
					refButton = GetComponent<UiButton>();
				return refButton;
			}
		}

		private UiButton refButton;
		public int rowCount;
		public Scrollbar scrollbar;

		[SerializeField]
		public Transform InGridTransform;

		[SerializeField]
		private bool oneMinus;

		private void OnEnable()
		{
			Button.OnEventTriggered += OnEventTriggered;
		}
		private void OnDisable()
		{
			Button.OnEventTriggered -= OnEventTriggered;
		}
		
		private void OnEventTriggered(UiButton button, UiButton.EVENT evt, UnityEngine.EventSystems.BaseEventData eventData)
		{
			if(ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
				return;

			if(scrollbar == null)
				return;
			
			if(evt == UiButton.EVENT.ON_SELECT)
			{
				int parentChildCount = InGridTransform.parent.childCount;
				int index = InGridTransform.GetSiblingIndex();
				// Rounds down to the first cell of the row. rowCount must be positive, or the %
				// throws.
				index = index - (index % rowCount);

				if(index == 0)
				{
					// The first row pins the scrollbar to 1.
					scrollbar.value = 1;
				}
				else if(index == (parentChildCount - 1))
				{
					scrollbar.value = 0;
				}
				else
				{
					// With 10 children and rowCount 3, index 5 snaps to 3, and 3 / 9 ≈ 0.333 gives
					// a scroll value of about 0.667.
					float value = (float)index / (float)(parentChildCount-1);
					scrollbar.value = 1 - value;
				}
			}
		}
	}
}
