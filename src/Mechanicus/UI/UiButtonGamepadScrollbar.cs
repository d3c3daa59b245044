/*
 * On gamepad only, sets a Scrollbar so that the selected button's position among its siblings maps
 * linearly onto the 0 to 1 scroll value.
 */
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.GameSystems.Ui;

namespace Mechanicus.UI
{
	[RequireComponent(typeof(UiButton))]
	public class UiButtonGamepadScrollbar : MonoBehaviour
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
		public Scrollbar scrollbar;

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
				// Despite its name, this holds the number of siblings, not an index.
				int siblingIndex = transform.parent.childCount;
				// With a single child the division below would be by zero, so the scroll is left
				// unchanged.
				if(siblingIndex <= 1)
					return;

				int index = transform.GetSiblingIndex();
				// The first child gives 0 and the last gives 1. With 5 siblings, index 2 gives 2 /
				// 4 = 0.5.
				float value = (float)index / (float)(siblingIndex-1);

				// With oneMinus set, the first child maps to 1 and the last to 0.
				if(oneMinus)
					value = 1f-value;

				scrollbar.value = value;
			}
		}
	}
}
