using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Button of the canticle picker that hides the choices so the map behind can be seen, and
    /// shows them again on the next press. Show brings the button back with the choices visible.
    /// </summary>
    public class UICanticlesBtnToggleVisibility : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Groups faded out while the choices are hidden.
        /// </summary>
        [SerializeField]
        private CanvasGroup[] targets = new CanvasGroup[0];
        [SerializeField]
        private GameObject iconVisible;
        [SerializeField]
        private GameObject iconHidden;
        [SerializeField]
        private float fadeDuration = 0.25f;

        private bool contentVisible = true;

        public void Show()
        {
            gameObject.SetActive(true);
            SetContentVisible(true, true);
        }

        public void Toggle()
        {
            SetContentVisible(!contentVisible, false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
            Toggle();
        }

        private void SetContentVisible(bool visible, bool instant)
        {
            contentVisible = visible;
            foreach (CanvasGroup target in targets)
            {
                if (target == null)
                {
                    continue;
                }

                target.DOKill();
                if (instant)
                {
                    target.alpha = visible ? 1f : 0f;
                }
                else
                {
                    target.DOFade(visible ? 1f : 0f, fadeDuration);
                }
            }

            if (iconVisible != null)
            {
                iconVisible.SetActive(visible);
            }
            if (iconHidden != null)
            {
                iconHidden.SetActive(!visible);
            }
        }
    }
}
