using System;
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenveVik.GameSystems.Contexts;

namespace Game.Tests
{
    /// <summary>
    /// The hub's menu windows during a campaign, wired as the hub's window host wires them: the pause
    /// menu over the hub screen, and the windows it leads to, each holding its game context while shown.
    /// </summary>
    public class MenuWindowTests : EngineTest, IDisposable
    {
        readonly MenuWindowsScene scene;
        readonly UIWindowMenuPause pause;
        readonly UIWindowWarning warning;
        readonly UIWindowInfo info;
        readonly UIWindowSaveGame saveGame;
        readonly UIWindowLoadGame loadGame;
        readonly UIWindowDifficultySettings difficulty;
        readonly List<string> hub = new List<string>();
        readonly List<bool> onSaveInProgress = new List<bool>();

        public MenuWindowTests()
        {
            SaveManager.RefreshSaveStates();
            SaveManager.New();
            scene = new MenuWindowsScene();
            pause = scene.AddMenuPause();
            warning = scene.AddWarning();
            info = scene.AddInfo();
            scene.AddSaveInProgress();
            saveGame = scene.AddSaveGame();
            loadGame = scene.AddLoadGame();
            difficulty = scene.AddDifficultySettings();

            UIWindowManager manager = scene.Manager;
            scene.Initialize(() => hub.Add("unlocked"));
            pause.Setup(manager, () => manager.Close(), ironman => hub.Add("main menu, saved " + ironman), ironman => hub.Add("desktop, saved " + ironman));
            saveGame.Setup(manager, () => manager.Open(pause), null, () =>
            {
                onSaveInProgress.Add(GameContextSystem.HasContext(GameContextSaveInProgress.Instance));
                SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult result, SaveManager.GetLastUnusedIndex());
                return result;
            });
            loadGame.Setup(manager, () => manager.Open(pause), saveState => hub.Add("load " + saveState.data.index));
            difficulty.Setup(manager, () => manager.Open(pause), () => manager.Open(pause));

            // The warnings' texts, so that each warning can be told from the other.
            LocalizationManager.LoadSource("Key,Type,Desc,English\n" +
                "Game/WindowWarningSaveLostMsg,Text,,Unsaved progress will be lost.\n" +
                "DlcHeretek/Game_WindowWarningSaveAndQuit,Text,,The game will be saved before quitting.\n");
            LocalizationManager.CurrentLanguage = "English";

            // The hub screen.
            GameStateConfig.Current = GameStateConfig.meta;
            GameContextSystem.SetContext(GameContextArkCampaign.Instance);
        }

        void IDisposable.Dispose()
        {
            Mechanicus.Dungeon.UI.UIManager.windowManager = null;
            GameStateConfig.Current = null;
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            Dispose();
        }

        /// <summary>The hub's menu button (UIArkMechanicusWindow.OpenMenuPause).</summary>
        void OpenMenuPause()
        {
            GameContextSystem.AddTemporaryLayer();
            scene.Manager.Open<UIWindowMenuPause>();
            scene.Settle();
        }

        GameObject Part(UIWindow window, string name)
        {
            return window.transform.Find(name).gameObject;
        }

        string Text(UIWindow window, string name)
        {
            return window.transform.Find(name).GetComponent<TMP_Text>().text;
        }

        static bool OnTop(IGameContext context)
        {
            return GameContextSystem.HasContext(context);
        }

        [Fact]
        public void PauseMenuWindowsEachHoldTheirContextAndBackToGameGivesTheHubBack()
        {
            OpenMenuPause();
            Assert.True(OnTop(GameContextArkPauseMenu.Instance));
            Assert.False(GameContextSystem.HasContext(GameContextArkCampaign.Instance));

            pause.BtnBackMainMenu();
            scene.Settle();
            Assert.True(OnTop(GameContextWarning.Instance));
            Assert.False(pause.gameObject.activeSelf);
            Assert.Equal("Unsaved progress will be lost.", Text(warning, "txtMessage"));

            warning.BtnCancel();
            scene.Settle();
            Assert.True(OnTop(GameContextArkPauseMenu.Instance));

            pause.BtnLoadGame();
            scene.Settle();
            Assert.True(OnTop(GameContextLoadGame.Instance));
            Assert.Equal("NoSave(Clone)", loadGame.transform.Find("Items").GetChild(0).name);

            loadGame.BtnClose();
            scene.Settle();
            Assert.True(OnTop(GameContextArkPauseMenu.Instance));

            pause.BtnBackGame();
            scene.Settle();

            Assert.True(OnTop(GameContextArkCampaign.Instance));
            Assert.Equal(new[] { "unlocked" }, hub);
        }

        [Fact]
        public void DungeonPauseLayerWaitsUnderTheSettingsAndBackToGameRemovesIt()
        {
            // The mission's UI scene, wired as the dungeon UIManager wires it.
            MenuWindowsScene mission = new MenuWindowsScene();
            UIWindowMenuPauseDungeon dungeonPause = mission.AddMenuPauseDungeon();
            UIWindowSettings settings = mission.AddSettings();
            mission.Initialize();
            Mechanicus.Dungeon.UI.UIManager.windowManager = mission.Manager;
            Mechanicus.Dungeon.Data.Level.DungeonManager.mission = null;
            dungeonPause.Setup(mission.Manager, () => mission.Manager.Close(), null, null);
            settings.Setup(mission.Manager, () => mission.Manager.Open(dungeonPause));
            GameContextSystem.SetContext(GameContextExplorationIdle.Instance);

            // The exploration's menu button (TaskExploIdle).
            GameContextSystem.AddLayer(GameContextDungeonPauseMenu.Instance);
            mission.Manager.Open<UIWindowMenuPauseDungeon>();
            mission.Settle();
            Assert.True(UIWindowMenuPauseDungeon.isDisplayed);
            Assert.True(Part(dungeonPause, "btnBackShip").activeSelf);
            Assert.False(Part(dungeonPause, "btnSkipTutorial").activeSelf);

            dungeonPause.BtnSettings();
            mission.Settle();
            Assert.True(OnTop(GameContextSettings.Instance));
            Assert.False(UIWindowMenuPauseDungeon.isDisplayed);
            settings.BtnClose();
            mission.Settle();
            Assert.True(OnTop(GameContextDungeonPauseMenu.Instance));

            dungeonPause.BtnBackGame();
            mission.Settle();

            Assert.True(OnTop(GameContextExplorationIdle.Instance));
            Assert.False(dungeonPause.gameObject.activeSelf);
        }

        [Fact]
        public void NewSaveRunsUnderTheSaveInProgressLayerThenTheInfoLeadsBackToTheList()
        {
            OpenMenuPause();
            pause.BtnSaveGame();
            scene.Settle();
            Assert.True(OnTop(GameContextSaveGame.Instance));

            saveGame.NewSave();
            scene.Settle();

            Assert.Equal(new[] { true }, onSaveInProgress);
            Assert.True(OnTop(GameContextInfo.Instance));
            Assert.False(GameContextSystem.HasContext(GameContextSaveInProgress.Instance, 2));
            Assert.Single(SaveManager.GetAllSaveStates());

            info.BtnValidate();
            scene.Settle();

            Assert.True(OnTop(GameContextSaveGame.Instance));
            Assert.Equal(1, saveGame.transform.Find("Items").childCount);
        }

        [Fact]
        public void DifficultyChangesTheCampaignOnlyOnValidate()
        {
            SaveDataArkMechanicusSettings settings = SaveManager.Get().dataArk.Settings;
            UIWindowNewGameExtraSettingsOption level = difficulty.transform.Find("optDifficulty").GetComponent<UIWindowNewGameExtraSettingsOption>();
            Toggle narrative = difficulty.transform.Find("toggleNarrativeEvent").GetComponent<Toggle>();

            OpenMenuPause();
            pause.BtnDifficultySettings();
            scene.Settle();
            Assert.True(OnTop(GameContextDifficultySettings.Instance));
            level.Next();
            narrative.isOn = false;
            Assert.True(Part(difficulty, "achievementWarningContainer").activeSelf);
            difficulty.BtnClose();
            scene.Settle();

            Assert.True(OnTop(GameContextArkPauseMenu.Instance));
            Assert.Equal(GameplayConfig.DIFFICULTY.NORMAL, settings.Difficulty);
            Assert.True(settings.NarrativeEvent);

            pause.BtnDifficultySettings();
            scene.Settle();
            Assert.Equal("1", level.transform.Find("Data").GetComponent<TMP_Text>().text);
            Assert.True(narrative.isOn);
            level.Next();
            difficulty.BtnValidate();
            scene.Settle();

            Assert.Equal(GameplayConfig.DIFFICULTY.HARD, settings.Difficulty);
            Assert.Equal(GameplayConfig.DIFFICULTY.HARD, settings.StartDifficulty);
            Assert.True(settings.NarrativeEvent);
            Assert.True(OnTop(GameContextArkPauseMenu.Instance));
        }

        [Fact]
        public void EasierChoicesAreMarkedAndTheModifiersFollowTheDifficulty()
        {
            UIWindowNewGameExtraSettingsOption level = difficulty.transform.Find("optDifficulty").GetComponent<UIWindowNewGameExtraSettingsOption>();
            OpenMenuPause();
            pause.BtnDifficultySettings();
            scene.Settle();
            Assert.False(Part(difficulty, "achievementWarningContainer").activeSelf);
            Assert.False(Part(difficulty, "settingsWarningContainer").activeSelf);

            difficulty.transform.Find("optExtraNecron").GetComponent<UIWindowNewGameExtraSettingsOption>().Prev();
            Assert.True(Part(difficulty, "extraNecronAchievementsDisabled").activeSelf);
            Assert.True(Part(difficulty, "achievementWarningContainer").activeSelf);
            Assert.False(Part(difficulty, "necronLifeAchievementsDisabled").activeSelf);

            // Harder for the player shows in the "down" colour.
            level.Next();
            Assert.Equal("+1", Text(difficulty, "txtDifficultyModifierExtraFight"));
            Assert.Equal(Mechanicus.Data.Constants.ColorConstant.downData, difficulty.transform.Find("txtDifficultyModifierExtraFight").GetComponent<TMP_Text>().color);
            level.Prev();
            level.Prev();
            level.Prev();
            Assert.Equal("+0", Text(difficulty, "txtDifficultyModifierExtraFight"));
            Assert.False(level.transform.Find("Prev").gameObject.activeSelf);
        }

        [Fact]
        public void IronmanPauseHidesSaveAndLoadAndQuitingAsksToSaveFirst()
        {
            SaveManager.Get().dataArk.Settings.IronmanMod = true;
            OpenMenuPause();
            Assert.False(Part(pause, "BtnSave").activeSelf);
            Assert.False(Part(pause, "BtnLoad").activeSelf);

            pause.BtnBackDesktop();
            scene.Settle();
            Assert.True(OnTop(GameContextWarning.Instance));
            Assert.Equal("The game will be saved before quitting.", Text(warning, "txtMessage"));
            warning.BtnValidate();

            Assert.Equal(new[] { "desktop, saved True" }, hub);
        }

        [Fact]
        public void DeletingASaveWaitsForTheWarningAndTheListThenShowsNoSave()
        {
            SaveManager.Save(SaveState.Data.TYPE.NORMAL, out SaveResult saved, 0);
            Assert.Equal(SaveResult.STATE.SUCCESS, saved.state);
            OpenMenuPause();
            pause.BtnLoadGame();
            scene.Settle();
            Transform items = loadGame.transform.Find("Items");
            UIWindowLoadGameItem row = items.GetChild(0).GetComponent<UIWindowLoadGameItem>();

            row.BtnDelete();
            scene.Settle();
            Assert.True(OnTop(GameContextWarning.Instance));
            warning.BtnCancel();
            scene.Settle();
            Assert.True(OnTop(GameContextLoadGame.Instance));
            Assert.Single(SaveManager.GetAllSaveStates());

            items.GetChild(0).GetComponent<UIWindowLoadGameItem>().BtnDelete();
            scene.Settle();
            warning.BtnValidate();
            scene.Settle();

            Assert.True(OnTop(GameContextLoadGame.Instance));
            Assert.Empty(SaveManager.GetAllSaveStates());
            Assert.Equal(1, items.childCount);
            Assert.Equal("NoSave(Clone)", items.GetChild(0).name);
        }
    }
}
