/*
 * Button that plays the noosphere sound and dispatches separate down and up input events on press
 * and release, so listeners can treat it as held. Hover and exit keep the base border and tint
 * behaviour, then show or hide the noosphere description line. That line lives in a child text
 * info, found with a search that includes inactive children.
 */
using UnityEngine.EventSystems;

using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.UI
{
    public class UIBtnNoosphere : UIBtn, IUIElement, IPointerDownHandler, IPointerUpHandler
    {
        #region IUIElement
        public void Initialize()
        {
            // This is the base class Hide, which deactivates the GameObject.
            Hide();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_EnterNoosphere");
            InputEvents.OnDispatchNoosphereClickDown.Dispatch();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            SoundLibrary.attached.SafePlayOneShot("event:/UI/M_UI_EnterNoosphere");
            InputEvents.OnDispatchNoosphereClickUp.Dispatch();
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            GetComponentInChildren<HUDTextInfo>(true).SetLine1(I2.Loc.ScriptLocalization.UI.BtnNoosphereDescription, UnityEngine.Color.white);

            GetComponentInChildren<HUDTextInfo>(true).ShowLine1();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            GetComponentInChildren<HUDTextInfo>(true).ForceHide();
        }
        #endregion



    }
}
