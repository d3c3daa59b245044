/*
 * Slides a bottom control bar between three heights with speed-based DOTween moves: hidden at y
 * -108, resting at 0, and raised to 126 while the battle deployment panel is open. The
 * isDeploymentDisplayed flag ties the calls together. While it is set, Show and ShowSkills still
 * switch which children are active but leave the bar where ShowDeployment put it. Show brings back
 * the end-turn and canticle parts and enables the end-turn and delay buttons, ShowSkills swaps
 * those parts for the two replacement images, and Disable turns the two buttons off.
 */
using UnityEngine;
using DG.Tweening;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Config;

namespace Mechanicus.Dungeon.UI
{
    public class UIControl : MonoBehaviour, IUIElement
    {
        public GameObject containerEnd;
        public GameObject containerCanticles;
        public GameObject imgReplacementLeft;
        public GameObject imgReplacementRight;

        private bool isDeploymentDisplayed;

        public void Initialize()
        {
            Hide();
        }

        public void ShowDeployment(bool forPreview)
        {
            isDeploymentDisplayed = true;
            UIManager.GetUI<UIBattleDeploy>().Show(forPreview);

            RectTransform rectTransform = GetComponent<RectTransform>();
            // Killing running tweens first keeps an earlier slide from fighting this one over
            // anchoredPosition.
            rectTransform.DOKill();
            // The speed is in units per second, so rising from rest at 0 to 126 takes 126 / 450 =
            // 0.28 s.
            rectTransform.DOAnchorPos(new Vector2(0.0f, 126.0f), speedY).SetSpeedBased().SetEase(ease);
        }

        public void HideDeployment()
        {
            isDeploymentDisplayed = false;

            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.DOKill();
            // Jumps back to rest at once instead of tweening there.
            rectTransform.anchoredPosition = Vector3.zero;
            UIManager.GetUI<UIBattleDeploy>().Hide();
        }

        public void ShowSkills()
        {
            gameObject.SetActive(true);
            containerEnd.SetActive(false);
            containerCanticles.SetActive(false);
            imgReplacementLeft.SetActive(true);
            imgReplacementRight.SetActive(true);
            // While deployment is open the bar stays raised, and only the children change.
            if (!isDeploymentDisplayed)
            {
                RectTransform rectTransform = GetComponent<RectTransform>();
                rectTransform.DOKill();
                rectTransform.DOAnchorPos(new Vector2(0.0f, 0.0f), speedY).SetSpeedBased().SetEase(ease);
            }
		}

        public void Show()
        {
            gameObject.SetActive(true);
            containerEnd.SetActive(true);
            containerCanticles.SetActive(true);
            imgReplacementLeft.SetActive(false);
            imgReplacementRight.SetActive(false);
            if (!isDeploymentDisplayed)
            {
                RectTransform rectTransform = GetComponent<RectTransform>();
                rectTransform.DOKill();
                rectTransform.DOAnchorPos(new Vector2(0.0f, 0.0f), speedY).SetSpeedBased().SetEase(ease);
            }
            // Passing true finds these children even when they are inactive, so the first match of
            // each type is switched back on.
            GetComponentInChildren<UICanticleOpen>(true).gameObject.SetActive(true);
            GetComponentInChildren<UIBtnEndTurn>(true).gameObject.SetActive(true);
            GetComponentInChildren<UIBtnDelay>(true).gameObject.SetActive(true);
            UIManager.GetUI<UIBtnEndTurn>().GetComponent<UIStateButton>().Enable();
            UIManager.GetUI<UIBtnDelay>().GetComponent<UIStateButton>().Enable();
        }

        public void Hide()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            rectTransform.DOKill();
            // Only slides the bar out of view, and the GameObject stays active. From rest, the
            // 108-unit drop takes 108 / 450 = 0.24 s.
            rectTransform.DOAnchorPos(new Vector2(0.0f, -108f), speedY).SetSpeedBased().SetEase(ease);
		}

		public void Disable()
		{
			UIManager.GetUI<UIBtnEndTurn>().GetComponent<UIStateButton>().Disable();
			UIManager.GetUI<UIBtnDelay>().GetComponent<UIStateButton>().Disable();
		}

		/// <summary>
		/// Shared by every slide here, so changing it changes all four moves.
		/// </summary>
		private static float speedY = 450f;
        private static DG.Tweening.Ease ease = DG.Tweening.Ease.InOutSine;
    }
}
