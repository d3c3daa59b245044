/*
 * Renders one save in the load list. Initialize picks the background color from the save type,
 * fills three text lines from the save, and chooses a screenshot sprite from the asset library
 * based on the save's state and sector. BtnLoad passes the save to the onLoad callback at most
 * once per row. BtnDelete opens a confirmation window: cancelling reopens the load window, and
 * confirming deletes the save before reopening it, so the rebuilt list is read after the deletion.
 */
using I2.Loc;
using Mechanicus.Data.Libraries;
using TILESET = Mechanicus.Dungeon.Data.Level.Room.TILESET;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Mechanicus.Saves.SaveState.Data;

namespace Mechanicus.UI.Window
{
    public class UIWindowLoadGameItem : MonoBehaviour
    {
        /// <summary>
        /// Opaque black background for autosaves; every other type uses colorSave, a dark green
        /// built from RGB 30, 68, 32 scaled to the 0 to 1 range.
        /// </summary>
        private static Color colorAutoSave = new Color(0, 0, 0, 1);
        private static Color colorSave = new Color(30f/255f, 68f/255f, 32f/255f, 1);
        
        private UIWindowManager windowManager;
        private UIWindowLoadGame window;
        
        [SerializeField] private Image imgBg;
        [SerializeField] private Image imgScreenshot;
        [SerializeField] private TextMeshProUGUI txtLine1;
        [SerializeField] private TextMeshProUGUI txtLine2;
        [SerializeField] private TextMeshProUGUI txtLine3;

        private SaveState saveState;
        private System.Action<SaveState> onLoad;
        /// <summary>
        /// Set on the first press and never cleared in this class, so later presses on the same row
        /// return early.
        /// </summary>
        private bool isLoading;
        
        public void Initialize(UIWindowManager windowManager, UIWindowLoadGame window, SaveState saveState, System.Action<SaveState> onLoad)
        {
            this.windowManager = windowManager;
            this.window = window;
            this.saveState = saveState;
            this.onLoad = onLoad;

            // Only AUTOSAVE is matched; every other save type gets colorSave.
            if (saveState.data.type == TYPE.AUTOSAVE)
            {
                imgBg.color = colorAutoSave;
            }
            else
            {
                imgBg.color = colorSave;
            }
            
            txtLine1.text = saveState.GetLine1();
            txtLine2.text = saveState.GetLine2();
            txtLine3.text = saveState.GetLine3();
            
            // The battle check runs first, so a save that matched both battle and dungeon would
            // get a sector screenshot.
            if (saveState.IsState(STATE.BATTLE))
            {
                // Each known sector maps to its own screenshot; any sector not listed falls back
                // to the hub screenshot.
                switch (saveState.data.sector)
                {
                    case TILESET.EKROPIS:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveEkropisScreenshot;
                        break;
                    case TILESET.AGROLEKH:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveAgrolekhScreenshot;
                        break;
                    case TILESET.UBJAO:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveUbjaoScreenshot;
                        break;
                    case TILESET.MHELOB:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveMhelobScreenshot;
                        break;
                    case TILESET.NEFTUSK:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveNeftuskScreenshot;
                        break;
                    case TILESET.SZAREGON:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveSzaregonScreenshot;
                        break;
                    case TILESET.ARKMECHANICUS:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveArkMechanicusScreenshot;
                        break;
                    default:
                        imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveHubScreenshot;
                        break;
                }
            }
            else if (saveState.IsState(STATE.DUNGEON))
            {
                // Dungeon saves use a single exploration screenshot whatever their sector.
                imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveExplorationScreenshot;
            }
            else
            {
                // Any state other than battle or dungeon shows the hub screenshot.
                imgScreenshot.sprite = ZenveVik.AssetLibrary.AssetLibrary.Get<MechanicusLibrary>().saveHubScreenshot;
            }
        }

        public void BtnLoad()
        {
            if (isLoading)
            {
                return;
            }
            
            isLoading = true;
            onLoad?.Invoke(saveState);
        }

        public void BtnDelete()
        {
            // Open returns the window instance, which is configured right after it is opened.
            var windowWarning = windowManager.Open<UIWindowWarning>();
                
            windowWarning.Setup(
                ScriptLocalization.Game.WindowWarningDeleteSaveTitle,
                ScriptLocalization.Game.WindowWarningDeleteSaveMsg,
                () =>
                {
                    // Cancel leaves the save untouched and returns to the load list.
                    windowManager.Open<UIWindowLoadGame>();
                },
                () =>
                {
                    // Deleting before reopening matters: reopening runs BeforeOpen and Refresh,
                    // which reads the save states again after the deletion.
                    SaveManager.Delete(saveState);
                    windowManager.Open<UIWindowLoadGame>();
                }
            );
        }
    }
}
