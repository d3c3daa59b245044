using UnityEngine;
using UnityEngine.EventSystems;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Utils.I2Localization;
using Sirenix.OdinInspector;

using MechanicusHUD = Mechanicus.Dungeon.HUD;

namespace Mechanicus.UI
{
	public class UiButtonEventHUDTextInfo : UiButtonEvent<UiButtonEventDataHUDTextInfo>
	{
		[SerializeField]
		private MechanicusHUD.HUDTextInfo hudTextInfo;

		//--- TXT OBJ
		[SerializeField, I2LocTermsPopup]
		private string txtLine1;

		[SerializeField]
		private Color colorTxtLine1 = Color.white;

		protected override void EventTriggered(UiButtonEventDataHUDTextInfo data, UiButton button, UiButton.EVENT evt, BaseEventData eventData)
		{
			// With no HUD panel assigned, the event does nothing.
			if(hudTextInfo == null)
				return;

			hudTextInfo.SetLine1(I2LocalizationManager.TranslateAndFormat(txtLine1), colorTxtLine1);

			if(data.showLine1)
				hudTextInfo.ShowLine1(-1f);

			// Runs after ShowLine1, so when both flags are set the hide is the last call made.
			if(data.forceHide)
				hudTextInfo.ForceHide();
		}
	}

	[System.Serializable, HideLabel]
	public class UiButtonEventDataHUDTextInfo : UiButtonEventData
	{
		public bool showLine1;

		public bool forceHide;
	}
}
