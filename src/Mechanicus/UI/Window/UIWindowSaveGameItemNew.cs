/*
 * Backs the new-save entry of the save list. Its button runs the stored callback, if there is one,
 * and then asks the owning UIWindowSaveGame to refresh so the list reflects the new save.
 * Initialize must be called first to supply that window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Saves;
using System;
using UnityEngine.SceneManagement;

namespace Mechanicus.UI.Window
{
    public class UIWindowSaveGameItemNew : MonoBehaviour
    {
        private UIWindowManager windowManager;
        private UIWindowSaveGame window;
        private Action onNewSave;

        public void Initialize(UIWindowManager windowManager, UIWindowSaveGame window, Action onNewSave)
        {
            this.windowManager = windowManager;
            this.window = window;
            this.onNewSave = onNewSave;
        }

        public void BtnNewSave()
        {
            if (null != onNewSave)
                onNewSave();

            window.Refresh();
        }
    }
}
