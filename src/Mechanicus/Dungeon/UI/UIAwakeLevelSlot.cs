/*
 * Slot that shows or hides itself by toggling its own GameObject's active state.
 */
#region

using UnityEngine;

#endregion

namespace Mechanicus.Dungeon.UI
{
    public class UIAwakeLevelSlot : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
