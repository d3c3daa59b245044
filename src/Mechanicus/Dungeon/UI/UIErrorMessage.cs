/*
 * Shows an error text on a panel that fades in and scales up, then either stays up or fades and
 * shrinks away after a delay. Show kills any running tweens first, so a new call replaces an
 * animation already in progress.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.UI {
	public class UIErrorMessage : MonoBehaviour, IUIElement {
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

			// A negative duration means no fade-out is queued, so the panel stays up until Hide
			// sets alpha to 0 and deactivates it.
			if ( duration < 0 ) {
				canvasGroup.DOKill();
				canvasGroup.DOFade(1, 0.15f).SetDelay(0.1f);

				transform.DOKill();
				transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InSine);
			} else {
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
		}


		public void Hide() {
			gameObject.SetActive(false);
			canvasGroup.alpha = 0;
		}
	}
}
