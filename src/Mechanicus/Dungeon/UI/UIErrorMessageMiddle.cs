/*
 * Same pop-in error panel as UIErrorMessage, except it always dismisses itself. Once the 0.25 s
 * scale-in completes, it waits duration seconds, fades and shrinks, and deactivates when the
 * shrink ends.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.UI {
	public class UIErrorMessageMiddle : MonoBehaviour, IUIElement {
		[SerializeField]
		private CanvasGroup    canvasGroup;
		[SerializeField]
		private TextMeshProUGUI txtError;

		void IUIElement.Initialize() {
			gameObject.SetActive(false);
			canvasGroup.alpha = 0;
		}

		public void Show(string txtError, float duration) {
			gameObject.SetActive(true);
			this.txtError.text = txtError;

			canvasGroup.DOKill();
			canvasGroup.DOFade(1, 0.15f).SetDelay(0.1f);

			transform.DOKill();
			transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InSine).OnComplete(() => {
				canvasGroup.DOKill();
				canvasGroup.DOFade(0, 0.15f).SetDelay(duration);

				transform.DOKill();
				transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InSine).SetDelay(duration).OnComplete(() => {
					gameObject.SetActive(false);
				});
			});
		}

		/// <summary>
		/// Only deactivates; alpha and scale are left as they were, and the next Show tweens them
		/// again.
		/// </summary>
		void IUIElement.Hide() {
			gameObject.SetActive(false);
		}
	}
}
