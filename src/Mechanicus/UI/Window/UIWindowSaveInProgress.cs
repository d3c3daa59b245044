/*
 * Modal window shown while a save is written. Setup stores the title, the message and an action,
 * and that action runs from AfterOpen, once the window counts as open. Opening pushes the
 * save-in-progress game context at the main layer index and closing removes it, so the context
 * covers the time the window is open.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using System;
using System.Collections;

namespace Mechanicus.UI.Window
{
    public class UIWindowSaveInProgress : UIWindow
    {
        [SerializeField] private TextMeshProUGUI txtTitle;
        [SerializeField] private TextMeshProUGUI txtMessage;

        private Action actionToExecute;

        public void Setup(string title, string message, Action actionToExecute)
        {
            txtTitle.text = title;
            txtMessage.text = message;

            this.actionToExecute = actionToExecute;
        }

        protected override void BeforeOpen()
        {
            GameContextSaveInProgress instance = GameContext<GameContextSaveInProgress>.Instance;
            GameContextSystem.AddLayer(instance, GameContextSystem.INDEX.MAIN);
        }

        protected override void AfterOpen()
        {
            actionToExecute?.Invoke();
        }

        protected override IEnumerator BeforeClose()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextSaveInProgress>.Instance);
            yield break;
        }

        protected override void AfterClose()
        {
           
        }
    }
}
