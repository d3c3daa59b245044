/*
 * Hosts the Ark hub's window manager as a scene-wide singleton and wires the pause menu and the
 * windows around it at Start. Static helpers let other code fetch or open windows through the
 * current instance, and some of them lock the Ark UI first; the callback given to the manager's
 * Initialize clears that lock. Loading a save shows the loading screen, loads the chosen slot,
 * then enters the meta or dungeon scene according to the state stored in the save. If loading
 * fails, it reports the error and returns to the load window.
 */
using UnityEngine;
using Mechanicus.UI.Window;
using Mechanicus.Game;
using Mechanicus.Saves;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Config;
using Mechanicus.UI;
using Mechanicus.Data.Missions;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechanicusWindow : MonoBehaviour
    {
        public static UIArkMechanicusWindow instance;

        public UIWindowManager windowManager;

        SaveState loadSaveState;

        void Awake()
        {
            // A newer window replaces the old one by destroying the previous instance's whole
            // GameObject, so the static field points at the latest one.
            if (instance != null) Destroy(instance.gameObject);
            instance = this;
        }

        void Start()
        {
            windowManager.Initialize(() => UIArkMechanicus.IsLocked = false);

            UIWindowMenuPause uiMenuPause = windowManager.GetWindow<UIWindowMenuPause>();
            uiMenuPause.Setup(
                windowManager,
                () => windowManager.Close(),
                (ironman) =>
                {
                    // check && save IRONMAN save state
                    if (ironman)
                    {
                        // Ironman runs save into the slot they were loaded from before returning
                        // to the main menu; without ironman, quitting writes nothing.
                        SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, SaveManager.Get().data.index);
                    }
                    // go back main menu
                    UILoading.Instance.GoTo(GameStateConfig.mainMenu);
                },
                (ironman) =>
                {
                    // check && save IRONMAN save state
                    if (ironman)
                    {
                        SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, SaveManager.Get().data.index);
                    }
                    // close game
                    Application.Quit();
                }
                );

            UIWindowSaveGame uiSaveGame = windowManager.GetWindow<UIWindowSaveGame>();
            uiSaveGame.Setup(
                windowManager,
                () => windowManager.Open(uiMenuPause),
                (saveState) =>
                {
                    // Overwrites the slot picked in the list and hands the SaveResult back to the
                    // save window.
                    SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, saveState.data.index);
                    return result;
                },
                () =>
                {
                    // A new save goes to the slot index that SaveManager reports as unused.
                    SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, SaveManager.GetLastUnusedIndex());
                    return result;
                });

            var uiLoad = windowManager.GetWindow<UIWindowLoadGame>();
            uiLoad.Setup(
                windowManager,
                () => windowManager.Open(uiMenuPause),
                (saveState) =>
                {
                    // The window stack is closed before loading starts.
                    windowManager.Close();
                    Load(saveState);
                });

            var uiSettings = windowManager.GetWindow<UIWindowSettings>();
            uiSettings.Setup(windowManager, () => windowManager.Open(uiMenuPause));

            var uiConsoleSettings = windowManager.GetWindow<UIWindowSettingsConsole>();
            uiConsoleSettings.Setup(() => windowManager.Open(uiMenuPause));

            var uiDifficulty = windowManager.GetWindow<UIWindowDifficultySettings>();
            uiDifficulty.Setup(windowManager, () => windowManager.Open(uiMenuPause), () => windowManager.Open(uiMenuPause));

            var rewardWindow = windowManager.GetWindow<UIArkMechRewardWindow>(); 
            rewardWindow.Setup(windowManager);

            var permaDeathWindow = windowManager.GetWindow<UIArkMechPermadeathEndWindow>();
            permaDeathWindow.Setup(windowManager);

            var uiSector = windowManager.GetWindow<UIWindowSector>();
            uiSector.Setup(() => { windowManager.Close(); });

            var uiCanticle = windowManager.GetWindow<UIWindowCanticleUnlock>();
            uiCanticle.Setup(() => { windowManager.Close(); });
        }

        public void OpenMenuPause()
        {
            UIArkMechanicus.IsLocked = true;

            // Pushes a temporary context layer, then opens the pause menu; IsLocked stays true
            // until something resets it, such as the Initialize callback set in Start.
            GameContextSystem.AddTemporaryLayer();
            windowManager.Open<UIWindowMenuPause>();
        }

        public static UIArkMechRewardWindow OpenReward(Deployment deployment)
        {
            UIArkMechanicus.IsLocked = true;
            // The deployment is set before Open, so the reward window already has it when it
            // opens.
            instance.windowManager.GetWindow<UIArkMechRewardWindow>().SetDeployment(deployment);
            return instance.windowManager.Open<UIArkMechRewardWindow>();
        }

        public static UIArkMechPermadeathEndWindow OpenPermadeath()
        {
            UIArkMechanicus.IsLocked = true;
            return instance.windowManager.Open<UIArkMechPermadeathEndWindow>();
        }

        /// <summary>
        /// These static helpers dereference instance, so they need a live window whose Awake has
        /// already run.
        /// </summary>
        public static T GetWindow<T>() where T : UIWindow
        {
            return instance.windowManager.GetWindow<T>();
        }

        public static T Open<T>() where T : UIWindow
        {
            T uiWindow = instance.windowManager.GetWindow<T>();
            instance.windowManager.Open(uiWindow);

            return uiWindow;
        }

        #region LOAD
        void Load(SaveState saveState)
        {
            // The save state goes into a field because CrtLoad, handed to the loading screen,
            // takes no arguments.
            loadSaveState = saveState;
            UILoading.Instance.Show(0.3f, CrtLoad);
        }

        System.Collections.IEnumerator CrtLoad()
        {
            // Waits one frame after the loading screen starts before running the load.
            yield return 0;

            GameLoadSaveState.Load(loadSaveState.data.index, out SaveResult result);

            // On failure an info window shows the formatted error, with a callback that reopens
            // the load window, and the loading screen is hidden.
            if (result.state == SaveResult.STATE.FAIL)
            {
                UIWindowInfo uiInfo = windowManager.Open<UIWindowInfo>();
                uiInfo.Setup(I2.Loc.ScriptLocalization.Game.WindowPauseSave, I2LocalizationManager.Format(I2.Loc.ScriptLocalization.DlcHeretek.Game_WindowInfoLoadFailed, result.error), () => windowManager.Open<UIWindowLoadGame>());
                UILoading.Instance.Hide(0.3f);
                yield break;
            }

            // Scene routing follows the state stored in the save: an Ark hub save reloads the meta
            // scene, while dungeon and battle saves both enter the dungeon scene with
            // DungeonManager.isLoadingSave set through the callback.
            if (SaveManager.Get().IsState(SaveState.Data.STATE.ARK_MECHANICUS))
            {
                UILoading.Instance.GoTo(GameStateConfig.meta, null, false);
                yield break;

            }

            if (SaveManager.Get().IsState(SaveState.Data.STATE.DUNGEON))
            {
                UILoading.Instance.GoTo(GameStateConfig.dungeon, () => DungeonManager.isLoadingSave = true, false);
                yield break;
            }

            if (SaveManager.Get().IsState(SaveState.Data.STATE.BATTLE))
            {
                UILoading.Instance.GoTo(GameStateConfig.dungeon, () => DungeonManager.isLoadingSave = true, false);
                yield break;
            }
        }
        #endregion
    }
}
