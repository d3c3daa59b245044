using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Bar of hub navigation buttons. Only the button of the window on screen is selected: pressing
    /// a button selects it, and a window change made elsewhere moves the selection to its button.
    /// </summary>
    public class UIArkMechNav : MonoBehaviour
    {
        public UIArkMechNavButton btnMission;
        public UIArkMechNavButton btnTeam;
        public UIArkMechNavButton btnShop;

        private void OnEnable()
        {
            UIArkMechNavButton.OnArkMechNavButtonPressed += OnArkMechNavButtonPressed;
            UIArkMechanicus.OnChangeScene += OnChangeScene;
            if (UIArkMechanicus.currentWindow != null)
            {
                OnChangeScene(UIArkMechanicus.currentWindow);
            }
        }

        private void OnDisable()
        {
            UIArkMechNavButton.OnArkMechNavButtonPressed -= OnArkMechNavButtonPressed;
            UIArkMechanicus.OnChangeScene -= OnChangeScene;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public UIArkMechNavButton[] GetButtons()
        {
            return GetComponentsInChildren<UIArkMechNavButton>(true);
        }

        /// <summary>
        /// Selects a button as a press would; with open, also opens its window.
        /// </summary>
        public void SelectMenu(UIArkMechNavButton button, bool open)
        {
            if (open)
            {
                button.DispatchArkMechNavButtonPressed();
                return;
            }
            OnArkMechNavButtonPressed(button);
        }

        private void OnArkMechNavButtonPressed(UIArkMechNavButton pressed)
        {
            foreach (UIArkMechNavButton button in GetButtons())
            {
                if (button == pressed)
                {
                    button.Select();
                }
                else
                {
                    button.UnSelect();
                }
            }
        }

        private void OnChangeScene(IArkMechWindow window)
        {
            foreach (UIArkMechNavButton button in GetButtons())
            {
                if (button.Window == window)
                {
                    button.Select();
                }
                else
                {
                    button.UnSelect();
                }
            }
        }
    }
}
