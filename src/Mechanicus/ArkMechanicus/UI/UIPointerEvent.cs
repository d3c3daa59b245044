using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Passes the pointer events of the object it is added to on to the actions set on it, so code
    /// can react to the hover and click of an object that has no handler of its own.
    /// </summary>
    public class UIPointerEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public Action onEnter;
        public Action onExit;
        public Action onClick;

        private bool isPointerInside;

        public void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            onEnter?.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            onExit?.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke();
        }

        /// <summary>
        /// An object hidden under the pointer counts as left.
        /// </summary>
        private void OnDisable()
        {
            if (isPointerInside)
            {
                isPointerInside = false;
                onExit?.Invoke();
            }
        }
    }
}
