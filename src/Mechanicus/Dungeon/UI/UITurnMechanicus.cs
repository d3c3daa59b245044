using DG.Tweening;
using UnityEngine;

namespace Mechanicus.Dungeon.UI {
	/// <summary>
	/// Banner announcing the Mechanicus phase of a battle turn, such as the collection of
	/// cognition. Show fades it in and it stays until Hide fades it out.
	/// </summary>
	public class UITurnMechanicus : MonoBehaviour, IUIElement {
		[SerializeField]
		private CanvasGroup canvasGroup;
		[SerializeField]
		private float       fadeDuration = 0.25f;

		private bool shown;

		public void Initialize() {
			shown = false;
			if ( canvasGroup != null ) {
				canvasGroup.alpha = 0;
			}
		}

		public void Show() {
			shown = true;
			gameObject.SetActive(true);

			if ( canvasGroup == null ) {
				return;
			}

			// Killing the running fade lets Show take over from a Hide still playing.
			canvasGroup.DOKill();
			canvasGroup.DOFade(1, fadeDuration);
		}

		/// <summary>
		/// The banner is switched off once faded out; a Show in the meantime keeps it on.
		/// </summary>
		public void Hide() {
			shown = false;

			if ( canvasGroup == null || !gameObject.activeInHierarchy || fadeDuration <= 0 ) {
				if ( canvasGroup != null ) {
					canvasGroup.DOKill();
					canvasGroup.alpha = 0;
				}
				gameObject.SetActive(false);
				return;
			}

			canvasGroup.DOKill();
			canvasGroup.DOFade(0, fadeDuration).OnComplete(() => {
				if ( !shown ) {
					gameObject.SetActive(false);
				}
			});
		}
	}
}
