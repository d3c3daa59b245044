using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Hub error banner. Show fades a message in and out again after the duration; a negative
    /// duration keeps it until Hide. ShowInstant shows the text already set, with no animation, for
    /// warnings that stay while their condition holds.
    /// </summary>
    public class UIArkErrorMessage : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private TextMeshProUGUI txtError;
        [SerializeField]
        private float fadeDuration = 0.15f;

        public void Show(string message, float duration = 2f)
        {
            gameObject.SetActive(true);
            if (txtError != null)
            {
                txtError.text = message;
            }

            // Killing running tweens first lets a new message restart cleanly over one still
            // fading.
            canvasGroup.DOKill();
            transform.DOKill();
            transform.localScale = Vector3.one;

            Tween fadeIn = canvasGroup.DOFade(1f, fadeDuration);
            if (duration < 0f)
            {
                return;
            }

            fadeIn.OnComplete(() =>
            {
                canvasGroup.DOFade(0f, fadeDuration).SetDelay(duration).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            });
        }

        public void ShowInstant()
        {
            canvasGroup.DOKill();
            transform.DOKill();
            transform.localScale = Vector3.one;
            canvasGroup.alpha = 1f;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            canvasGroup.DOKill();
            transform.DOKill();
            canvasGroup.alpha = 0f;
            gameObject.SetActive(false);
        }
    }
}
