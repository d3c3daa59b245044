/*
 * A 3D button that raises the static OnBtnTaskClick event when the mouse is released over it while
 * UIArkMechanicus is unlocked. It flips the static displayed flag on each such click.
 */
using System;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    [RequireComponent(typeof(Collider))]
    public class HUDArkMechMissionButtonTasks : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance. It is reset to false whenever any instance is enabled.
        /// </summary>
        public static bool displayed;
        public static event Action OnBtnTaskClick;

        private void Start()
        {

        }

        private void OnEnable()
        {
            displayed = false;
        }

        #region INPUT

        private void OnMouseEnter()
        {
            if (UIArkMechanicus.IsLocked)
                return;
        }

        private void OnMouseExit()
        {
            if (UIArkMechanicus.IsLocked)
                return;

        }
        
        private void OnMouseUpAsButton()
        {
            if (UIArkMechanicus.IsLocked)
                return;
            
            // displayed is flipped only when at least one listener received the click, so with no
            // subscribers it stays false.
            if (OnBtnTaskClick != null)
            {
                OnBtnTaskClick.Invoke();
                displayed = !displayed;
            }
        }
        #endregion
        
        #region API
        #endregion
    }
}
