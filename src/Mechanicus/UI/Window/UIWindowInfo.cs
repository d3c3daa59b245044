/*
 * Shows a title and message with a confirm button that runs the callback given to Setup; opening
 * pushes the info context layer and closing removes it, so input is routed to this window while it
 * is shown.
 */
using System;
using System.Collections;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using TMPro;
using UnityEngine;

namespace Mechanicus.UI.Window
{
    public class UIWindowInfo : UIWindow
    {
        [SerializeField] private TextMeshProUGUI txtTitle;
        [SerializeField] private TextMeshProUGUI txtMessage;

        private Action onCancel;
        private Action onValidate;
        
        /// <summary>
        /// Fills both text fields and stores the confirm callback; call it before the player can
        /// press the button.
        /// </summary>
        public void Setup(string title, string message, Action onValidate)
        {
            txtTitle.text = title;
            txtMessage.text = message;
            this.onValidate = onValidate;
        }

        protected override void BeforeOpen()
        {
            GameContextSystem.AddLayer(GameContextInfo.Instance);
        }

        protected override void AfterOpen()
        {
        }

        protected override IEnumerator BeforeClose()
        {
            GameContextSystem.RemoveLayer(GameContextInfo.Instance);
            yield break;
        }

        protected override void AfterClose()
        {
        }

        public void BtnValidate()
        {
            // With no callback set the button does nothing, because of ?.
            onValidate?.Invoke();
        }
    }
}
