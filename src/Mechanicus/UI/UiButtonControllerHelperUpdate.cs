/*
 * While its button is selected, this component writes up to eight localized action labels, each
 * with a GLOBAL_ACTION, into the shared ControllerHelper. It clears those same slots on deselect
 * or disable. OnEnable subscribes OnEventTriggered to the UiButton's event. That handler filters
 * by interactability and an optional gate object, then routes ON_SELECT to OnSelect and
 * ON_DESELECT to OnDeselect. Only slots whose updateActionN flag is set are written or cleared,
 * and every other slot keeps whatever it already held. With needControlActive off, nothing is
 * subscribed and the labels are applied once on enable.
 */
using UnityEngine;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Utils.I2Localization;
using Sirenix.OdinInspector;

namespace Mechanicus.UI
{
	[RequireComponent(typeof(UiButton))]
	public class UiButtonControllerHelperUpdate : MonoBehaviour
	{
		/// <summary>
		/// Optional gate: when it is assigned and not activeSelf, select and deselect events are
		/// ignored. When it is left null, no gate applies.
		/// </summary>
		[SerializeField]
		private GameObject needGameObjectActive;

		/// <summary>
		/// Fetches the required UiButton on first use and caches it in refButton.
		/// </summary>
		private UiButton Button
		{
			get
			{
				if (refButton == null)
					refButton = GetComponent<UiButton>();
				return refButton;
			}
		}
		private UiButton refButton;

		//--- ACTION 1
		[SerializeField]
		private bool updateAction1;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction1", true)]
		private string action1Txt;

		[SerializeField, ShowIf("updateAction1", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action1Action;

		//--- ACTION 2
		[SerializeField]
		private bool updateAction2;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction2", true)]
		private string action2Txt;

		[SerializeField, ShowIf("updateAction2", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action2Action;

		//--- ACTION 3
		[SerializeField]
		private bool updateAction3;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction3", true)]
		private string action3Txt;

		[SerializeField, ShowIf("updateAction3", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action3Action;

		//--- ACTION 4
		[SerializeField]
		private bool updateAction4;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction4", true)]
		private string action4Txt;

		[SerializeField, ShowIf("updateAction4", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action4Action;

		//--- ACTION 5
		[SerializeField]
		private bool updateAction5;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction5", true)]
		private string action5Txt;

		[SerializeField, ShowIf("updateAction5", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action5Action;

		//--- ACTION 6
		[SerializeField]
		private bool updateAction6;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction6", true)]
		private string action6Txt;

		[SerializeField, ShowIf("updateAction6", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action6Action;

		//--- ACTION 7
		[SerializeField]
		private bool updateAction7;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction7", true)]
		private string action7Txt;

		[SerializeField, ShowIf("updateAction7", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action7Action;

		//--- ACTION 8
		[SerializeField]
		private bool updateAction8;

		[SerializeField, I2LocTermsPopup, ShowIf("updateAction8", true)]
		private string action8Txt;

		[SerializeField, ShowIf("updateAction8", true)]
		private I2LocalizationConfig.GLOBAL_ACTION action8Action;

		/// <summary>
		/// When false, OnEnable applies the labels once and skips subscribing, so later select and
		/// deselect events are not followed.
		/// </summary>
		[SerializeField]
		private bool needControlActive = true;

		private void OnEnable()
		{
			if(!needControlActive)
			{
				// Goes through OnEventTriggered rather than OnSelect so that the interactable and
				// gate checks still apply.
				OnEventTriggered(Button, UiButton.EVENT.ON_SELECT, null);
				return;
			}

			Button.OnEventTriggered += OnEventTriggered;

			// Without an EventSystem there is no current selection to check, so only the
			// subscription is kept.
			if(UnityEngine.EventSystems.EventSystem.current == null)
				return;

			// The subscription cannot see a selection made before this object was enabled, so an
			// object that is already selected gets its labels here.
			if(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == gameObject)
				OnEventTriggered(Button, UiButton.EVENT.ON_SELECT, null);
		}
		private void OnDisable()
		{
			// Clears the flagged slots directly, without the interactable or gate checks, so the
			// labels are removed even if the button became non-interactable while selected.
			OnDeselect();
			Button.OnEventTriggered -= OnEventTriggered;
		}

		private void OnEventTriggered(UiButton button, UiButton.EVENT evt, UnityEngine.EventSystems.BaseEventData eventData)
		{
			// A non-interactable button changes no labels, on either select or deselect.
			if(!button.IsInteractable())
				return;

			if(needGameObjectActive != null && !needGameObjectActive.activeSelf)
				return;

			// Any other event type is ignored.
			if(evt == UiButton.EVENT.ON_SELECT)
				OnSelect();
			else if(evt == UiButton.EVENT.ON_DESELECT)
				OnDeselect();
		}

		private void OnSelect()
		{
			// If there is no ControllerHelper, this does nothing, and the labels are not retried
			// later.
			ControllerHelper controllerHelper = ControllerManager.ControllerHelper;
			if(controllerHelper == null)
				return;

			// Each term is translated at select time, so the text follows the language active at
			// that moment.
			if(updateAction1)
				controllerHelper.SetAction1(I2LocalizationManager.TranslateAndFormat(action1Txt), action1Action);
			if(updateAction2)
				controllerHelper.SetAction2(I2LocalizationManager.TranslateAndFormat(action2Txt), action2Action);
			if(updateAction3)
				controllerHelper.SetAction3(I2LocalizationManager.TranslateAndFormat(action3Txt), action3Action);
			if(updateAction4)
				controllerHelper.SetAction4(I2LocalizationManager.TranslateAndFormat(action4Txt), action4Action);
			if(updateAction5)
				controllerHelper.SetAction5(I2LocalizationManager.TranslateAndFormat(action5Txt), action5Action);
			if(updateAction6)
				controllerHelper.SetAction6(I2LocalizationManager.TranslateAndFormat(action6Txt), action6Action);
			if(updateAction7)
				controllerHelper.SetAction7(I2LocalizationManager.TranslateAndFormat(action7Txt), action7Action);
			if(updateAction8)
				controllerHelper.SetAction8(I2LocalizationManager.TranslateAndFormat(action8Txt), action8Action);
		}
		private void OnDeselect()
		{
			ControllerHelper controllerHelper = ControllerManager.ControllerHelper;
			if(controllerHelper == null)
				return;

			// Writes null text and GLOBAL_ACTION.NONE into only the flagged slots, mirroring the
			// slots OnSelect writes.
			if(updateAction1)
				controllerHelper.SetAction1(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction2)
				controllerHelper.SetAction2(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction3)
				controllerHelper.SetAction3(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction4)
				controllerHelper.SetAction4(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction5)
				controllerHelper.SetAction5(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction6)
				controllerHelper.SetAction6(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction7)
				controllerHelper.SetAction7(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
			if(updateAction8)
				controllerHelper.SetAction8(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
		}
	}
}
