/*
 * Lists every save state as a row, newest first, and hands each row this window and the onLoad
 * callback. BeforeOpen pushes the load-game context layer and rebuilds the list through Refresh;
 * AfterOpen then gives controller focus to the top row. When no saves exist, a placeholder object
 * is shown instead of rows. BeforeClose clears the controller helper and pops the layer.
 */
using System;
using System.Collections;
using System.Linq;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Object = UnityEngine.Object;

namespace Mechanicus.UI.Window
{
    public class UIWindowLoadGame : UIWindow
    {
        private UIWindowManager windowManager;
        /// <summary>
        /// Set by Refresh to the top row's object; AfterOpen only selects it when it is not null.
        /// </summary>
        private GameObject firstSelectable;
        
        [SerializeField] private UIWindowLoadGameItem prefabSaveStateItem;
        [SerializeField] private UIWindowLoadGameItemEmpty prefabSaveStateItemEmpty;
        [SerializeField] private GameObject prefabSaveStateNone;
        [SerializeField] private Transform containerItems;
        [SerializeField] private Scrollbar scrollbar;

        private Action onClose;
        private Action<SaveState> onLoad;
        
        public void Setup(UIWindowManager windowManager, Action onClose, Action<SaveState> onLoad)
        {
            this.windowManager = windowManager;
            this.onClose = onClose;
            this.onLoad = onLoad;
        }

        protected override void BeforeOpen()
        {
            GameContextSystem.AddLayer(GameContextLoadGame.Instance);
            
            Refresh();
        }

        protected override void AfterOpen()
        {
            if (firstSelectable != null)
            {
                ControllerManager.SetSelectedObject(firstSelectable.gameObject, 1);
            }
        }

        protected override IEnumerator BeforeClose()
        {
            ControllerManager.ControllerHelper.ClearHelper();
            GameContextSystem.RemoveLayer(GameContextLoadGame.Instance);
            yield break;
        }

        protected override void AfterClose()
        {
        }

        public void Refresh()
        {
            // Removes the children created by the previous Refresh so rows are not duplicated when
            // the list is rebuilt.
            foreach (Transform t in containerItems)
            {
                Destroy(t.gameObject);
            }
            
            var selectableSet = false;
            var saveStates = SaveManager.GetAllSaveStates();
            // Sorted by dateUpdated descending, so the most recently updated save is first and
            // becomes the focused row.
            foreach (var saveState in saveStates.OrderByDescending(e => e.data.dateUpdated))
            {
                var item = Instantiate(prefabSaveStateItem, containerItems);
                item.Initialize(windowManager, this, saveState, onLoad);
                // Each row gets the list's scrollbar so gamepad navigation through the rows can
                // scroll the list.
                item.GetComponent<UiButtonGamepadScrollbar>().scrollbar = scrollbar;
                
                // Only the first iteration records the focus target, which after sorting is the
                // newest save.
                if (!selectableSet)
                {
                    firstSelectable = item.gameObject;
                }
                selectableSet = true;
            }
            
            // Reached only when no save produced a row; the placeholder makes the empty list
            // visible.
            if (!selectableSet)
            {
                Instantiate(prefabSaveStateNone, containerItems);
            }
        }

        public void BtnClose()
        {
            onClose?.Invoke();
        }
    }
}
