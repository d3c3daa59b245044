/*
 * Reinforcement button whose label shows two point values as "start / max". Its click dispatches
 * the reinforcement input event unless Disable was the last of Enable/Disable to run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

using Mechanicus.Dungeon.Input;


namespace Mechanicus.Dungeon.UI
{
    public class UIBtnReinforcement : MonoBehaviour, IUIElement, IPointerClickHandler
    {
        #region Editor
        [SerializeField] private TextMeshProUGUI txtLabel = null;
        #endregion

        private bool disabled = false;

        #region IUIElement
        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Refresh(int startPoint, int maxPoint)
        {
            // For example, Refresh(2, 5) shows "2 / 5"; the two values are not checked against
            // each other.
            txtLabel.text = startPoint + " / " + maxPoint;
        }
        public void Enable()
        {
            disabled = false;
        }

        public void Disable()
        {
            disabled = true;
        }
        #endregion
        #region IPointerClickHandler
        public void OnPointerClick(PointerEventData eventData)
        {
            // The disabled flag only blocks the dispatch and does not change any visual.
            if (disabled) { return; }

            InputEvents.OnBtnReinforcementClicked.Dispatch();
        }
        #endregion
    }
}
