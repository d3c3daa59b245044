using DG.Tweening;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Background shown behind the interface while a skill of a weapon with a machine spirit is
	/// being prepared. It fades in and out.
	/// </summary>
	public class UIBgMachineSpirit : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private float fadeDuration = 0.25f;

		private bool shown;

		public void Initialize()
		{
			if (canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
		}

		public void Show()
		{
			shown = true;
			gameObject.SetActive(true);
			if (canvasGroup != null)
			{
				canvasGroup.DOKill();
				canvasGroup.DOFade(1f, fadeDuration);
			}
		}

		public void Hide()
		{
			shown = false;
			if (canvasGroup == null || !gameObject.activeInHierarchy)
			{
				gameObject.SetActive(false);
				return;
			}

			canvasGroup.DOKill();
			canvasGroup.DOFade(0f, fadeDuration).OnComplete(() =>
			{
				if (!shown)
				{
					gameObject.SetActive(false);
				}
			});
		}
	}
}
