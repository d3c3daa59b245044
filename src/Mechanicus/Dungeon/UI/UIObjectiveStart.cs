/*
 * Display first calls Stop, which halts the running CrtDisplay coroutine and kills the canvas
 * group's tweens. It then sets the title, activates the object and starts a new CrtDisplay that
 * fades in, waits, fades out and deactivates. Hide uses the same Stop, so a showing cut short
 * never finishes its fade afterwards.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Title of the battle objective shown across the screen when the fight starts: it fades in,
	/// stays for the duration given and fades out.
	/// </summary>
	public class UIObjectiveStart : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private TextMeshProUGUI txtTitle;

		[SerializeField]
		private float fadeDuration = 0.3f;

		/// <summary>
		/// Handle of the running CrtDisplay, null when none runs; Stop uses it to cancel a showing
		/// still in progress.
		/// </summary>
		private Coroutine display;

		public void Initialize()
		{
			// When no canvas group is assigned or found, the title shows and hides with no fading.
			if (canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
		}

		public void Display(string title, float duration)
		{
			Stop();

			if (txtTitle != null)
			{
				txtTitle.text = title ?? string.Empty;
			}
			// The object is activated before the coroutine starts, because Unity cannot start a
			// coroutine on an inactive object.
			gameObject.SetActive(true);
			// Negative durations are clamped, e.g. -2 becomes 0 and the title fades straight out
			// again.
			display = StartCoroutine(CrtDisplay(Mathf.Max(0f, duration)));
		}

		public void Hide()
		{
			Stop();
			gameObject.SetActive(false);
		}

		private IEnumerator CrtDisplay(float duration)
		{
			if (canvasGroup != null)
			{
				// Alpha restarts at zero, so a showing that replaces one cut mid-fade still fades
				// in from hidden.
				canvasGroup.alpha = 0f;
				yield return canvasGroup.DOFade(1f, fadeDuration).WaitForCompletion();
			}

			// The wait starts after the fade-in, so with the default fade a duration of 2 keeps
			// the title up 2.6 s in all.
			yield return new WaitForSeconds(duration);

			if (canvasGroup != null)
			{
				yield return canvasGroup.DOFade(0f, fadeDuration).WaitForCompletion();
			}

			// Cleared first so a later Stop does not try to stop a finished coroutine.
			display = null;
			gameObject.SetActive(false);
		}

		private void Stop()
		{
			if (display != null)
			{
				StopCoroutine(display);
				display = null;
			}
			if (canvasGroup != null)
			{
				canvasGroup.DOKill();
			}
		}
	}
}
