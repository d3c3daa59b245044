/*
 * Menu button that reuses the base hover visuals. Its click override never calls the base handler,
 * so it dispatches the menu event even when non-interactable and leaves the image alpha unchanged.
 */
using UnityEngine.EventSystems;

using Mechanicus.Dungeon.Input;

namespace Mechanicus.Dungeon.UI
{
    public class UIBtnMenu : UIBtn, IUIElement
    {
        #region IPointerClickHandler
        public override void OnPointerClick(PointerEventData eventData)
        {
            InputEvents.OnBtnMenuClicked.Dispatch();
        }
        #endregion

        public void Initialize()
        {

        }
    }
}
