/*
 * Base class for ark UI parts whose content is shown or hidden every time the object is enabled,
 * depending on autoDisplay. Subclasses override Display and Hide to animate.
 */
using DG.Tweening;
using UnityEngine;

namespace Mechanicus.ArkMechanicus {
    public class UIArkMechPart : MonoBehaviour {

        public bool autoDisplay;
        public RectTransform rtrContent;

        void Start() {

        }

        /// <summary>
        /// OnEnable runs on every enable, not only the first, so a part replays Display each time
        /// it is switched on.
        /// </summary>
        private void OnEnable() {
            if (autoDisplay) {
                Display();
            } else {
                Hide();
            }
        }

        public virtual void Display() {
            rtrContent.gameObject.SetActive(true);
        }

        public virtual void Hide() {
            rtrContent.gameObject.SetActive(false);
        }
    }
}
