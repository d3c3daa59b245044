/*
 * Show starts the panel transparent and fades it in. ShowDialog calls Show only when the panel is
 * inactive, so a second message does not restart the fade. ShowDialog then fills the texts and
 * banners and moves controller selection to the continue button. Hide stops the fade and
 * deactivates the panel at once.
 */
using DG.Tweening;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Libraries;
using TMPro;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Closing message of an expedition: the mission's name, the message, the success or failure
	/// banner, and the continue button that acknowledges it. Show fades the panel in; the message
	/// comes with ShowDialog.
	/// </summary>
	public class UIExploEventEnd : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private TextMeshProUGUI txtTitle;

		[SerializeField]
		private TextMeshProUGUI txtMessage;

		[SerializeField]
		private GameObject successBanner;

		[SerializeField]
		private GameObject failureBanner;

		[SerializeField]
		private UIExploEventActionTextEnd btnEnd;

		[SerializeField]
		private float fadeDuration = 0.5f;

		public void Initialize()
		{
			// The texts are cleared so that no earlier expedition's message shows before
			// ShowDialog.
			SetText(txtTitle, string.Empty);
			SetText(txtMessage, string.Empty);
		}

		public void Show()
		{
			gameObject.SetActive(true);
			if (canvasGroup != null)
			{
				canvasGroup.DOKill();
				canvasGroup.alpha = 0f;
				canvasGroup.DOFade(1f, fadeDuration);
			}
		}

		public void ShowDialog(Mission mission, string message, bool success)
		{
			if (!gameObject.activeSelf)
			{
				Show();
			}

			// With no mission the title is empty, and a null message becomes an empty one.
			SetText(txtTitle, mission != null ? I2LocalizationManager.TranslateAndFormat(mission.missionName) : string.Empty);
			SetText(txtMessage, message ?? string.Empty);

			// Exactly one banner shows, according to success.
			if (successBanner != null)
			{
				successBanner.SetActive(success);
			}
			if (failureBanner != null)
			{
				failureBanner.SetActive(!success);
			}

			if (btnEnd != null)
			{
				btnEnd.gameObject.SetActive(true);
				btnEnd.Initialize();
				// The button's buttonToSelect is used when set, otherwise the button itself, in
				// the UI sub-mode, so a controller can confirm straight away.
				ControllerManager.SetSelectedObject(btnEnd.buttonToSelect != null ? btnEnd.buttonToSelect : btnEnd.gameObject, SUB_INPUT_MODE.UI);
			}
		}

		public void Hide()
		{
			if (canvasGroup != null)
			{
				canvasGroup.DOKill();
			}
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Text fields not assigned in the scene are skipped.
		/// </summary>
		private static void SetText(TextMeshProUGUI text, string value)
		{
			if (text != null)
			{
				text.text = value;
			}
		}
	}
}
