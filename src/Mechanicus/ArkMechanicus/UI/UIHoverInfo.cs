/*
 * Shows a localized hover hint in a HUD text line while the pointer is over this element, and
 * hides it when the pointer leaves. Every handler returns early when no text element is assigned,
 * so the component then does nothing instead of throwing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using ZenveVik.Interfaces.Triggers;

using Mechanicus.Dungeon.HUD;

using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{

    public class UIHoverInfo : MonoBehaviour,
                               IInitializable,
                               IPointerEnterHandler,
                               IPointerExitHandler
    {
        [SerializeField]
        private HUDTextInfo txtInfo;

        [I2LocTermsPopup]
        [SerializeField]
        private string textHover;

        void IInitializable.Initialize()
        {
            if( this.txtInfo == null ) return;
            this.txtInfo.Initialize();
        }

        void IPointerEnterHandler.OnPointerEnter( PointerEventData eventData )
        {
            if( this.txtInfo == null ) return;

            // The term is translated on each enter, with an empty argument array, and drawn in
            // white before the first line is shown.
            this.txtInfo.SetLine1(
                I2LocalizationManager.TranslateAndFormat( this.textHover, new object[0] ),
                Color.white );

            this.txtInfo.ShowLine1();
        }

        void IPointerExitHandler.OnPointerExit( PointerEventData eventData )
        {
            if( this.txtInfo == null ) return;

            this.txtInfo.ForceHide();
        }
    }
}
