/*
 * Fills an unused save slot and writes a new save into it. It hands a fresh SaveState, holding
 * only the slot index, to the same kind of save callback that a filled row uses. Initialize must
 * run before BtnSave, which reads the stored manager, index and callback. After the
 * save-in-progress window runs the callback, a failure opens an info window with the error and a
 * success opens a completion window, and each of these closes back to UIWindowSaveGame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZenveVik.TimeManager;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using System;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    public class UIWindowSaveGameItemEmpty : MonoBehaviour
    {
        private UIWindowManager windowManager;
        private UIWindowSaveGame window;
        private int index;

        [SerializeField] private TextMeshProUGUI txtIndex;

        private Func<SaveState, SaveResult> onReplaceSave;

        public void Initialize(UIWindowManager windowManager, UIWindowSaveGame window, int index, Func<SaveState, SaveResult> onReplaceSave)
        {
            this.windowManager = windowManager;
            this.window = window;
            this.index = index;
            this.onReplaceSave = onReplaceSave;

            // The index is zero-based, so slot 0 is labelled 1.
            txtIndex.text = (index + 1).ToString();
        }

        public void BtnSave()
        {
            var windowSaveInProgress = windowManager.Open<UIWindowSaveInProgress>();
            windowSaveInProgress.Setup(ScriptLocalization.Game.WindowPauseSave, ScriptLocalization.Game.WindowInfoSaveInProgress, () =>
            {
                float start_time = Time.realtimeSinceStartup;

                SaveResult result = new SaveResult(SaveResult.STATE.SUCCESS);
                // Only data.index is set here; the other fields of the state keep their defaults.
                SaveState saveState = new SaveState()
                {
                    data = new SaveState.Data()
                    {
                        index = index
                    }
                };

                if (null != onReplaceSave)
                    result = onReplaceSave(saveState);

                if(result.state == SaveResult.STATE.FAIL)
                {
                    OpenFail(result);
                    return;
                }

                // Uses the same padding as a filled row: an elapsed time strictly between 0 and 2
                // seconds delays completion by 3 minus that time, so 1.2 s gives 1.8 s more. Any
                // other elapsed time opens completion at once.
                start_time = Time.realtimeSinceStartup - start_time;
                if (start_time > 0 && start_time < 2)
                    TimeManager.Delay(3 - start_time, OpenComplete);
                else
                    OpenComplete();
            });
        }

        private void OpenComplete()
        {
            var windowInfo = windowManager.Open<UIWindowInfo>();
            windowInfo.Setup(ScriptLocalization.Game.WindowPauseSave, ScriptLocalization.Game.WindowInfoSaveCompleted, () =>
            {
                windowManager.Open<UIWindowSaveGame>();
            });
        }

        private void OpenFail(SaveResult result)
        {
            var windowInfo = windowManager.Open<UIWindowInfo>();
            windowInfo.Setup(ScriptLocalization.Game.WindowPauseSave, I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_WindowInfoSaveFailed, result.error), () =>
            {
                windowManager.Open<UIWindowSaveGame>();
            });
        }
    }
}
