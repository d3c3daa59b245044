/*
 * Slides the exploration control bar in and out by tweening its anchored position at a fixed
 * speed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI {
	public class UIExploControl : MonoBehaviour, IUIElement {
		private static float speedY = 450;
		private static Ease  ease   = Ease.InOutSine;

		public void Initialize() {

		}

		public void Show() {
			gameObject.SetActive(true);
			RectTransform rt = GetComponent<RectTransform>();
			rt.DOKill();
			// SetSpeedBased makes 450 a speed in units per second, so the 128-unit slide takes
			// about 0.28 s.
			rt.DOAnchorPos(new Vector2(0, 0), speedY).SetSpeedBased(true).SetEase(ease);
		}

		public void ShowSequence(float duration) {
			Show();
			// Hide runs after duration seconds and leaves the object active, just 128 units below
			// its resting position.
			ZenveVik.TimeManager.TimeManager.Delay(duration, Hide);
		}

		public void Hide() {
			RectTransform rt = GetComponent<RectTransform>();
			rt.DOKill();
			rt.DOAnchorPos(new Vector2(0, -128), speedY).SetSpeedBased(true).SetEase(ease);
		}
	}
}
