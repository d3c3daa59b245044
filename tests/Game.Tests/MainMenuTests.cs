/*
 * Boots the main menu as start-up does and drives it with buttons, keys and frames. The
 * constructor clears input, loads the contexts and resets the game state and save list. It then
 * configures the menu scenes, records every log message, initializes the platform and loads the
 * main-menu scene. Dispose unhooks the log, stops the loading screens, clears input and resets the
 * contexts, state and platform. OpenMenu builds the menu and runs frames until the main-menu
 * context is active, and every test waits on it before acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Game;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;

namespace Game.Tests
{
    public class MainMenuTests : EngineTest, IDisposable
    {
        readonly Action stopLoadingScreens;
        /// <summary>
        /// Every message Unity logs during the test; the buy test looks in it for the URL the
        /// button opened.
        /// </summary>
        readonly List<string> log = new List<string>();

        // The game as the start-up leaves it: the store platform up, the MainMenu scene loading.
        public MainMenuTests()
        {
            Input.Clear();
            GameContextSystem.Load();
            GameStateConfig.Current = null;
            SaveManager.RefreshSaveStates();
            // The returned action stops the loading screens in Dispose.
            stopLoadingScreens = MenuScenes.ConfigScenes();
            Application.logMessageReceived += OnLog;
            GameInitialize.InitializePlatform();
            SceneManager.LoadScene(SceneConfig.MAIN_MENU_SCENE_NAME);
        }

        void IDisposable.Dispose()
        {
            Application.logMessageReceived -= OnLog;
            stopLoadingScreens();
            Input.Clear();
            Dispose();
            GameContextSystem.ResetContexts(true);
            GameStateConfig.Current = null;
            Platform.OnDestroy();
        }

        void OnLog(string message, string stackTrace, LogType type)
        {
            log.Add(message);
        }

        static MainMenuScene OpenMenu()
        {
            MainMenuScene scene = MenuScenes.BuildMainMenu();
            // Runs up to 400 frames until the main-menu context is active, so a menu that never
            // gets there fails here rather than in a later assertion.
            Assert.True(EngineLoop.RunUntil(() => GameContextSystem.HasContext(GameContextMainMenu.Instance), 400));
            return scene;
        }

        static SaveState SaveInSlot(int index)
        {
            // Saves a fresh normal save state in the given slot, asserts success and returns what
            // SaveManager now holds for that slot.
            SaveManager.Save(SaveState.Create(index, SaveState.Data.TYPE.NORMAL), SaveState.Data.TYPE.NORMAL, out SaveResult result);
            Assert.Equal(SaveResult.STATE.SUCCESS, result.state);
            return SaveManager.Get(index);
        }

        [Fact]
        public void ContinueShowsWithASaveAndLoadsTheLatestIntoTheArk()
        {
            SaveInSlot(0);
            // Slot 1 is written last, so it is the latest and the one Continue must load.
            SaveState latest = SaveInSlot(1);
            MainMenuScene scene = OpenMenu();
            Assert.True(scene.ButtonContinue.gameObject.activeSelf);

            MenuScenes.Click(scene.ButtonContinue);

            // Continue reaches ArkGlobal with the slot 1 save current, the game state set to meta
            // and the main-menu scene unloaded.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "ArkGlobal", 200));
            Assert.Same(latest, SaveManager.Get());
            Assert.Same(GameStateConfig.meta, GameStateConfig.Current);
            Assert.False(SceneManager.GetSceneByName(SceneConfig.MAIN_MENU_SCENE_NAME).isLoaded);
        }

        // A save that fails to load shows its error, which leads to the saves; once that window is closed, Continue
        // answers again.
        [Fact]
        public void AContinueThatFailsShowsItsErrorAndLeavesContinueWorking()
        {
            SaveInSlot(0);
            string meta = Path.Combine(DataPath, "Saves", "0", "Meta.sav");
            byte[] bytes = File.ReadAllBytes(meta);
            // Cuts slot 0's Meta.sav to half its bytes so loading fails; the full bytes are kept
            // to restore it.
            File.WriteAllBytes(meta, bytes.Take(bytes.Length / 2).ToArray());
            MainMenuScene scene = OpenMenu();

            MenuScenes.Click(scene.ButtonContinue);
            // The failure shows the Info window; validating it opens LoadGame, and closing that
            // gives back the main-menu context.
            Assert.True(EngineLoop.RunUntil(() => scene.Info.gameObject.activeSelf, 200));
            scene.Info.BtnValidate();
            Assert.True(EngineLoop.RunUntil(() => scene.LoadGame.gameObject.activeSelf, 30));
            scene.LoadGame.BtnClose();
            Assert.True(EngineLoop.RunUntil(() => GameContextSystem.HasContext(GameContextMainMenu.Instance), 30));
            // With the file restored, Continue reaches ArkGlobal again.
            File.WriteAllBytes(meta, bytes);
            MenuScenes.Click(scene.ButtonContinue);

            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "ArkGlobal", 200));
        }

        [Fact]
        public void WithoutASaveContinueStaysHiddenAndDoesNothing()
        {
            MainMenuScene scene = OpenMenu();
            Assert.False(scene.ButtonContinue.gameObject.activeSelf);

            // The handler is called directly because the button is hidden; 30 frames later the
            // main menu is still the active scene.
            scene.Menu.OnClickBtnContinue();
            EngineLoop.Run(30);

            Assert.Equal(SceneConfig.MAIN_MENU_SCENE_NAME, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void QuitEndsTheGame()
        {
            MainMenuScene scene = OpenMenu();

            MenuScenes.Click(scene.ButtonQuit);

            Assert.True(Application.QuitRequested);
        }

        // The credits entry shows only while the noosphere key is held; closing the credits gives the menu back.
        [Fact]
        public void CreditsOpenFromTheNoosphereAndCloseBackToTheMenu()
        {
            MainMenuScene scene = OpenMenu();
            Assert.False(scene.ButtonCredits.gameObject.activeSelf);
            // Holds the key bound to ActionNoosphere, read from the bindings so the test follows
            // whatever key is bound.
            Input.Press(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere));
            EngineLoop.Step();
            Assert.True(scene.ButtonCredits.gameObject.activeSelf);

            MenuScenes.Click(scene.ButtonCredits);
            EngineLoop.Step();
            Assert.True(scene.Credits.gameObject.activeSelf);
            Assert.True(GameContextSystem.HasContext(GameContextMainMenuCredits.Instance));

            scene.Credits.BtnClose();
            // Closing takes frames: up to 10 run until the credits hide, then the main-menu
            // context is back.
            Assert.True(EngineLoop.RunUntil(() => !scene.Credits.gameObject.activeSelf, 10));
            Assert.True(GameContextSystem.HasContext(GameContextMainMenu.Instance));
        }

        [Fact]
        public void SettingsOpenWithTheStoredSettings()
        {
            // Vsync is stored as off before the menu opens, so the toggles must read vsync off and
            // fullscreen on.
            PlayerPrefs.SetInt("Settings_Vsync", 0);
            MainMenuScene scene = OpenMenu();

            MenuScenes.Click(scene.ButtonSettings);
            EngineLoop.Step();

            Assert.True(scene.Settings.gameObject.activeSelf);
            Assert.True(GameContextSystem.HasContext(GameContextSettings.Instance));
            Assert.False(MenuScenes.Field<UnityEngine.UI.Toggle>(scene.Settings, "toggleVsync").isOn);
            Assert.True(MenuScenes.Field<UnityEngine.UI.Toggle>(scene.Settings, "toggleFullscreen").isOn);
        }

        [Fact]
        public void BuyExpansionShowsWhileNotOwnedAndOpensItsStorePage()
        {
            MainMenuScene scene = OpenMenu();
            Assert.True(scene.ButtonBuyHeretek.gameObject.activeSelf);
            Assert.False(scene.DlcMenuExtra.activeSelf);

            MenuScenes.Click(scene.ButtonBuyHeretek);

            // The buy button logs Application.OpenURL with the store page and does not grant the
            // expansion.
            Assert.Contains("Application.OpenURL " + DlcConfig.DLC_HERETECK.steamUrlStore, log);
            Assert.False(Platform.Get().HasDlc(DlcConfig.DLC_HERETECK));
        }

        [Fact]
        public void OwnedExpansionHidesTheBuyButtonAndShowsItsMenu()
        {
            ((Steam) Platform.Get()).GrantDlcForTest(DlcConfig.DLC_HERETECK);

            // The expansion is granted before the menu opens. The buy button and the plus and base
            // logos hide, while the expansion menu and its logo show.
            MainMenuScene scene = OpenMenu();

            Assert.False(scene.ButtonBuyHeretek.gameObject.activeSelf);
            Assert.True(scene.DlcMenuExtra.activeSelf);
            Assert.True(MenuScenes.Field<MainMenuLogo>(scene.Menu, "logoHeretek").gameObject.activeSelf);
            Assert.False(MenuScenes.Field<MainMenuLogo>(scene.Menu, "logoHeretekPlus").gameObject.activeSelf);
            Assert.False(MenuScenes.Field<MainMenuLogo>(scene.Menu, "logo").gameObject.activeSelf);
        }
    }
}
