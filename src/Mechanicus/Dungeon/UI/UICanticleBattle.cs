/*
 * One canticle entry in the battle list. Show stores the canticle, plays an insert sound, sets the
 * icon and slides the inner container from x -140 to -70 over half a second. Hover shows a
 * highlight and calls onPointerEnter with this entry; exit hides the highlight and calls
 * onPointerExit. The owner assigns both callbacks after Show.
 */
using DG.Tweening;
using Mechanicus.Data.Canticles;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Mechanicus.Dungeon.UI
{
    public class UICanticleBattle : MonoBehaviour, IUIElement, IPointerEnterHandler, IPointerExitHandler
    {
        #region Editor
        public Canticle canticle = null;
        public RectTransform container = null;
        public Image imgHover = null;
        public Image icon = null;
        #endregion

        #region Callback
        /// <summary>
        /// These are plain delegate fields, so assigning one replaces any previous handler and null
        /// turns the notification off.
        /// </summary>
        public System.Action<UICanticleBattle> onPointerEnter = null;
        public System.Action onPointerExit = null;
        #endregion


        #region IUIElement
        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            imgHover.gameObject.SetActive(false);
        }
        #endregion

        public void Show(Canticle canticle)
        {
            this.canticle = canticle;

            gameObject.SafePlayOneShot("event:/UI/M_UI_Cantiques_Avant_Fight_insert_sur_la_gauche");

            gameObject.SetActive(true);

            imgHover.gameObject.SetActive(false);

            // Killing the previous tween and resetting x first makes a repeated Show replay the
            // slide from the start.
            container.DOKill();
            container.anchoredPosition = new Vector2(-140.0f, container.anchoredPosition.y);
            container.DOAnchorPosX(-70, 0.5f).SetEase(Ease.OutSine);
            icon.sprite = canticle.icon;
        }

        #region IPointerEnterHandler
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            Camera.main.gameObject.SafePlayOneShotAttached( "event:/UI/M_UI_Rollover_Cantiques");

            imgHover.gameObject.SetActive(true);
            onPointerEnter?.Invoke(this);
        }
        #endregion

        #region IPointerExitHandler
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            imgHover.gameObject.SetActive(false);
            onPointerExit?.Invoke();
        }
        #endregion
    }
}
