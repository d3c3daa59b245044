/*
 * End-turn button built on the state button. Start subscribes Pressed to its OnPressed event.
 * Pressed plays the end-turn sound, or a refusal sound when the state is DISABLE, and dispatches
 * the end-turn input event in both cases. Hovering shows the localized end-turn line in the
 * attached text info, and exit or click force it hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.HUD;


namespace Mechanicus.Dungeon.UI
{
    public class UIBtnEndTurn : UIStateButtonEffect, IUIElement, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region HUD
        [SerializeField]
        private HUDTextInfo hudTextInfo = null;
        #endregion

        #region MonoBehaviour
        void Start()
        {
            Button.OnPressed += Pressed;
        }
        #endregion

        #region IUIElement
        private void Pressed()
        {
            if (Button.state != UIStateButton.STATE.DISABLE)
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_EndTurn");
            }
            else
            {
                SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_bouton_impossible_Fight");
            }

            InputEvents.OnBtnEndTurnClicked.Dispatch();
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
            hudTextInfo.SetLine1(I2.Loc.ScriptLocalization.UI.BtnEndTurn, Color.white);
            hudTextInfo.ShowLine1();
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            hudTextInfo.ForceHide();
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // Clicking hides the text instead of leaving it up while the pointer is still over the
            // button.
            hudTextInfo.ForceHide();
        }
        #endregion

    }
}
