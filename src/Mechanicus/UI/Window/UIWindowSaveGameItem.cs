/*
 * Fills one row of the save list from an existing SaveState and runs its overwrite and delete
 * flows through the window manager. Initialize must run first, because it stores the manager, the
 * state and the overwrite callback that both buttons read. The overwrite flow goes from a warning
 * to a save-in-progress window whose action calls the callback, and then to a completed or failed
 * info window. The delete flow goes from a warning to SaveManager.Delete. Every cancel and every
 * info close reopens UIWindowSaveGame, so the list is shown again at the end of each flow.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZenveVik.AssetLibrary;
using ZenveVik.TimeManager;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using System;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    public class UIWindowSaveGameItem : MonoBehaviour
    {
        private UIWindowManager windowManager;
        private UIWindowSaveGame window;

        [SerializeField] private Image imgBg;
        [SerializeField] private Image imgScreenshot;
        [SerializeField] private TextMeshProUGUI txtLine1;
        [SerializeField] private TextMeshProUGUI txtLine2;
        [SerializeField] private TextMeshProUGUI txtLine3;
        [SerializeField] private GameObject btnSave;

        private SaveState saveState;
        /// <summary>
        /// Performs the actual overwrite of the given state; when it is null, BtnSave treats the
        /// overwrite as a success without writing anything.
        /// </summary>
        private Func<SaveState, SaveResult> onReplaceSave;

        /// <summary>
        /// Row background colours use Unity's 0–1 channel range, which is why the 30, 68 and 32
        /// values are divided by 255.
        /// </summary>
        static Color colorAutoSave = new Color(0, 0, 0, 1);
        static Color colorSave = new Color(30 / 255f, 68 / 255f, 32 / 255f, 1);

        public void Initialize(UIWindowManager windowManager, UIWindowSaveGame window, SaveState saveState, Func<SaveState, SaveResult> onReplaceSave)
        {
            this.windowManager = windowManager;
            this.window = window;
            this.saveState = saveState;
            this.onReplaceSave = onReplaceSave;

            // Autosaves get the black background and no save button, so the player cannot
            // overwrite them from this row; BtnDelete has no such check.
            if (saveState.data.type == SaveState.Data.TYPE.AUTOSAVE)
            {
                imgBg.color = colorAutoSave;
                btnSave.SetActive(false);
            }
            else
            {
                imgBg.color = colorSave;
                btnSave.SetActive(true);
            }

            txtLine1.text = saveState.GetLine1();
            txtLine2.text = saveState.GetLine2();
            txtLine3.text = saveState.GetLine3();

            // Battle saves show their own sector's screenshot, and any sector not listed falls
            // back to the hub image; dungeon saves show the exploration image and every other
            // state shows the hub image.
            if (saveState.IsState(SaveState.Data.STATE.BATTLE))
                switch (saveState.data.sector)
                {
                    case Room.TILESET.EKROPIS:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveEkropisScreenshot;
                        break;
                    case Room.TILESET.AGROLEKH:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveAgrolekhScreenshot;
                        break;
                    case Room.TILESET.UBJAO:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveUbjaoScreenshot;
                        break;
                    case Room.TILESET.MHELOB:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveMhelobScreenshot;
                        break;
                    case Room.TILESET.NEFTUSK:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveNeftuskScreenshot;
                        break;
                    case Room.TILESET.SZAREGON:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveSzaregonScreenshot;
                        break;
                    case Room.TILESET.ARKMECHANICUS:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveArkMechanicusScreenshot;
                        break;
                    default:
                        imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveHubScreenshot;
                        break;
                }
            else if (saveState.IsState(SaveState.Data.STATE.DUNGEON))
                imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveExplorationScreenshot;
            else
                imgScreenshot.sprite = AssetLibrary.Get<MechanicusLibrary>().saveHubScreenshot;
        }

        /// <summary>
        /// Asks for confirmation first: cancel returns to the save list, and confirm opens the
        /// save-in-progress window with the overwrite as the action it runs after opening.
        /// </summary>
        public void BtnSave()
        {
            var windowWarning = windowManager.Open<UIWindowWarning>();
            windowWarning.Setup(ScriptLocalization.Game.WindowWarningReplaceSaveTitle, ScriptLocalization.Game.WindowWarningReplaceSaveMsg, () =>
            {
                windowManager.Open<UIWindowSaveGame>();
            }, () =>
            {
                var windowSaveInProgress = windowManager.Open<UIWindowSaveInProgress>();
                windowSaveInProgress.Setup(ScriptLocalization.Game.WindowPauseSave, ScriptLocalization.Game.WindowInfoSaveInProgress, () =>
                {
                    // Times the overwrite so the in-progress window can stay up long enough to be
                    // read.
                    float start_time = Time.realtimeSinceStartup;

                    SaveResult result = new SaveResult(SaveResult.STATE.SUCCESS);

                    if (null != onReplaceSave)
                        result = onReplaceSave(saveState);

                    // A failure skips the delay and goes straight to the failure window, which
                    // carries result.error.
                    if (result.state == SaveResult.STATE.FAIL)
                    {
                        OpenFail(result);
                        return;
                    }

                    // A save that took between 0 and 2 seconds is padded so the completion window
                    // appears about 3 seconds after the save began: 0.5 s elapsed gives a 2.5 s
                    // delay. An elapsed time of zero, or of 2 s or more, shows completion at once.
                    start_time = Time.realtimeSinceStartup - start_time;
                    if (start_time > 0 && start_time < 2)
                        TimeManager.Delay(3 - start_time, OpenComplete);
                    else
                        OpenComplete();
                });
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

        /// <summary>
        /// Inserts result.error into the localized failure text; closing the info window returns to
        /// the save list.
        /// </summary>
        private void OpenFail(SaveResult result)
        {
            var windowInfo = windowManager.Open<UIWindowInfo>();
            windowInfo.Setup(ScriptLocalization.Game.WindowPauseSave, I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.Game_WindowInfoSaveFailed, result.error), () =>
            {
                windowManager.Open<UIWindowSaveGame>();
            });
        }

        /// <summary>
        /// Deletion happens only on confirm, and the save list is opened again after the state is
        /// deleted.
        /// </summary>
        public void BtnDelete()
        {
            var windowWarning = windowManager.Open<UIWindowWarning>();
            windowWarning.Setup(ScriptLocalization.Game.WindowWarningDeleteSaveTitle, ScriptLocalization.Game.WindowWarningDeleteSaveMsg, () =>
            {
                windowManager.Open<UIWindowSaveGame>();
            }, () =>
            {
                SaveManager.Delete(saveState);
                windowManager.Open<UIWindowSaveGame>();
            });
        }
    }
}
