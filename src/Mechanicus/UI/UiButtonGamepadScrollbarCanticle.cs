/*
 * On gamepad only, scrolls a Scrollbar to the grid row that holds InGridTransform. It snaps that
 * transform's sibling index down to the start of its row and divides by the last sibling index.
 */
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.GameSystems.Ui;

namespace Mechanicus.UI
{
	[RequireComponent(typeof(UiButton))]
	public class UiButtonGamepadScrollbarCanticle: MonoBehaviour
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
		private Transform InGridTransform;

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

				// Snaps to the first cell of the row. rowCount must be positive, since index % 0
				// throws. With rowCount 3, index 7 becomes 6.
				index = index - (index % rowCount);
				// With 10 children, row start 6 gives 6 / 9 ≈ 0.667. The last row reaches exactly
				// 1 only when its first cell is also the last child.
				float value = (float)index / (float)(parentChildCount-1);

				if(oneMinus)
					value = 1f-value;

				scrollbar.value = value;
			}
		}
	}
}
