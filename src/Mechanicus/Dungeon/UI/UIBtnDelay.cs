/*
 * End-turn button that can also act as a delay-turn button. Refresh switches the icons,
 * backgrounds and hover text between delay and end-turn modes, and with a gamepad the end-turn
 * background is always used. A press comes either from the state button's OnPressed event,
 * subscribed in Start, or from a completed hold fill started by StartHold; it plays a sound and
 * dispatches the delay-turn input event. StartNoMoreAction starts a timer in Update, and after
 * five seconds the shining image pulses until StopNoMoreAction fades it out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using DG.Tweening;

namespace Mechanicus.Dungeon.UI
{
    public class UIBtnDelay : UIStateButtonEffect, IUIElement, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] private Image icoDelay = null;
        [SerializeField] private Image icoEnd = null;
        [SerializeField] private GameObject btnEndTurn = null;
        [SerializeField] private GameObject bgEnd = null;
        [SerializeField] private GameObject bgDelay = null;
        [SerializeField] private Image imgShining = null;
        [SerializeField] private Image imgHold = null;
        /// <summary>
        /// Remembers the mode from the last Refresh so OnPointerEnter can rebuild the matching
        /// hover text.
        /// </summary>
        private bool isDelay = false;

        private float noMoreActionElapsed = 0;
        private bool noMoreActionActivated = false;
        /// <summary>
        /// Guards StartShining and StopShining so the pulse tween starts once per activation and is
        /// faded out only while it is running.
        /// </summary>
        private bool noMoreActionDisplayed = false;

        #region HUD
        [SerializeField]
        private HUDTextInfo hudTextInfo = null;
        #endregion

        #region MonoBehaviour
        void Start()
        {
            Button.OnPressed += Pressed;
            imgShining.color = new Color(imgShining.color.r, imgShining.color.g, imgShining.color.b, 0);
            imgHold.fillAmount = 0;
        }

        void Update()
        {
            if (!noMoreActionActivated) { return; }

            noMoreActionElapsed += Time.deltaTime;
            // Past the threshold, Update calls StartShining every frame; noMoreActionDisplayed
            // makes each call after the first return at once.
            if (noMoreActionElapsed >= 5)
            {
                StartShining();
            }
        }
        #endregion

        public void StartHold()
        {
            // Killing any running fill tween first makes a new hold restart from 0 instead of two
            // tweens competing. A full hold takes 0.8 seconds at linear speed before Pressed
            // fires.
            imgHold.DOKill();
            imgHold.fillAmount = 0;
            imgHold.DOFillAmount(1, 0.8f).SetEase(Ease.Linear).OnComplete(Pressed);
        }

        public void StopHold()
        {
            // Killing the tween also drops its OnComplete, so a release before the fill finishes
            // never triggers Pressed.
            imgHold.DOKill();
            imgHold.fillAmount = 0;
            
        }

        #region IUIElement
        public void Refresh(bool canDelay = false)
        {
            isDelay = canDelay;
            if (canDelay)
            {
                icoDelay.gameObject.SetActive(true);
                icoEnd.gameObject.SetActive(false);
                bgEnd.SetActive(true);
                btnEndTurn.SetActive(false);

                hudTextInfo.SetLine1(I2.Loc.ScriptLocalization.UI.BtnDelayTurn, Color.white);
            }
            else
            {
                icoDelay.gameObject.SetActive(false);
                icoEnd.gameObject.SetActive(true);
                bgEnd.SetActive(true);
                btnEndTurn.SetActive(false);

                hudTextInfo.SetLine1(I2.Loc.ScriptLocalization.UI.BtnEndTurn, Color.white);
            }

            // This device check runs after the mode branch and overrides its background choices:
            // with a gamepad, bgEnd is shown and btnEndTurn hidden even when delaying is possible.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                bgEnd.SetActive(true);
                bgDelay.SetActive(false);
                btnEndTurn.SetActive(false);
            }
            else if(canDelay)
            {
                bgEnd.SetActive(false);
                bgDelay.SetActive(true);
                btnEndTurn.SetActive(true);
            }
            else
            {
                bgEnd.SetActive(true);
                bgDelay.SetActive(false);
                btnEndTurn.SetActive(false);
            }
        }

        public void StartNoMoreAction()
        {
            noMoreActionActivated = true;
            noMoreActionElapsed = 0;
        }

        public void StopNoMoreAction()
        {
            noMoreActionActivated = false;
            StopShining();
        }

        void StartShining()
        {
            if (noMoreActionDisplayed) { return; }

            imgShining.DOKill();
            // Loops forever between the current alpha and 1 every 0.3 seconds; Start set alpha to
            // 0, so the image is invisible until this runs.
            imgShining.DOFade(1, 0.3f).SetLoops(-1, LoopType.Yoyo);
            noMoreActionDisplayed = true;
        }

        void StopShining()
        {
            if (!noMoreActionDisplayed) { return; }
            imgShining.DOKill();
            imgShining.DOFade(0, 0.2f);
            noMoreActionDisplayed = false;
            // The timer is reset here only when a pulse was actually showing; StartNoMoreAction
            // resets it in every case.
            noMoreActionElapsed = 0;
        }

        private void Pressed()
        {
            // The event is dispatched in both branches; the button state only picks which sound
            // plays.
            if (Button.state != UIStateButton.STATE.DISABLE)
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_EndTurn");
            }
            else
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_bouton_impossible_Fight");
            }

            InputEvents.OnBtnDelayTurnClicked.Dispatch();
        }

        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            hudTextInfo.ForceHide();
        }
        #endregion

        #region
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if (isDelay)
            {
                hudTextInfo.SetLine1(I2.Loc.ScriptLocalization.UI.BtnDelayTurn, Color.white);
            }
            else
            {
                hudTextInfo.SetLine1(I2.Loc.ScriptLocalization.UI.BtnEndTurn, Color.white);
            }
            hudTextInfo.ShowLine1();
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            hudTextInfo.ForceHide();
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            hudTextInfo.ForceHide();
        }
        #endregion

    }
}
