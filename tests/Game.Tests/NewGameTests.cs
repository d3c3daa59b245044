/*
 * Checks that a new campaign gets its settings, starting team, unlocked content and achievement
 * state, both through the main-menu windows and by calling GameNewSaveState.NewGame directly. The
 * constructor clears input, loads the contexts, drops any current state, rereads the saves, starts
 * the config scenes and the platform, and builds the library whose assets the assertions compare
 * by reference. Dispose stops the config scenes and undoes the rest. Store and Ark read the live
 * platform and the current save's ark data on each access.
 */
using System;
using System.IO;
using System.Linq;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Game;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;

namespace Game.Tests
{
    public class NewGameTests : EngineTest, IDisposable
    {
        /// <summary>
        /// Returned by ConfigScenes and called first in Dispose.
        /// </summary>
        readonly Action stopConfigScenes;
        readonly NewGameAssets assets;

        // The start-up done (store platform up) and the game library loaded.
        public NewGameTests()
        {
            Input.Clear();
            GameContextSystem.Load();
            // Cleared so that a state left over from another test cannot carry into this one.
            GameStateConfig.Current = null;
            SaveManager.RefreshSaveStates();
            stopConfigScenes = MenuScenes.ConfigScenes();
            GameInitialize.InitializePlatform();
            // The assets are built after the platform is up; the tests compare campaign data
            // against these same objects.
            assets = MenuScenes.BuildNewGameLibrary();
        }

        void IDisposable.Dispose()
        {
            stopConfigScenes();
            Input.Clear();
            // Calls the base class's Dispose. This explicit interface method is the one the test
            // framework invokes.
            Dispose();
            GameContextSystem.ResetContexts(true);
            GameStateConfig.Current = null;
            Platform.OnDestroy();
        }

        static Steam Store
        {
            // The cast throws if the current platform is not Steam.
            get { return (Steam) Platform.Get(); }
        }

        static SaveDataArkMechanicus Ark
        {
            get { return SaveManager.Get().dataArk; }
        }

        /// <summary>
        /// Drives the real window flow: the main menu, the new-game window, a difficulty toggle,
        /// one step on the extra-necron stepper, then the start button. Each wait bounds how many
        /// frames that step may take.
        /// </summary>
        [Fact]
        public void NewGameWindowStartsTheCampaignWithTheChosenSettingsAndTheDefaultTeam()
        {
            SceneManager.LoadScene(SceneConfig.MAIN_MENU_SCENE_NAME);
            MainMenuScene scene = MenuScenes.BuildMainMenu();
            Assert.True(EngineLoop.RunUntil(() => GameContextSystem.HasContext(GameContextMainMenu.Instance), 400));
            MenuScenes.Click(scene.ButtonNewGame);
            Assert.True(EngineLoop.RunUntil(() => GameContextSystem.HasContext(GameContextMainMenuNewGame.Instance), 5));

            // The expected results below tie this toggle to HARD, and the single Next on
            // optExtraNecron to an extra-necron value of 25.
            MenuScenes.Click(MenuScenes.Field<Toggle>(scene.NewGame, "toggleDifficulty3"));
            scene.NewGame.BtnExtraSettings();
            UIWindowNewGameExtraSettings extra = MenuScenes.Field<UIWindowNewGameExtraSettings>(scene.NewGame, "windowExtraSettings");
            MenuScenes.Field<UIWindowNewGameExtraSettingsOption>(extra, "optExtraNecron").Next();
            extra.BtnValidate();
            scene.NewGame.BtnNewGame();

            // Starting the game loads the first cutscene and unloads the main menu.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == SceneConfig.CUTSCENE_01, 200));
            Assert.False(SceneManager.GetSceneByName(SceneConfig.MAIN_MENU_SCENE_NAME).isLoaded);
            Assert.Equal(GameplayConfig.DIFFICULTY.HARD, Ark.Settings.Difficulty);
            Assert.Equal(GameplayConfig.DIFFICULTY.HARD, Ark.Settings.StartDifficulty);
            Assert.Equal(25, Ark.Settings.ExtraNecron);
            // The two starting techpriests come from the library in order, and each shares the
            // library's info object.
            Assert.Equal(new[] { "Ada Lovelace", "Ivo Sutherland" }, Ark.team.techpriestsData.Select(tp => tp.firstname + " " + tp.lastname));
            Assert.All(Ark.team.techpriestsData, tp => Assert.Same(assets.Info, tp.info));
            Assert.Equal(new[] { assets.LitanyOfLife }, Ark.canticles.owneds);
            Assert.Equal(new[] { assets.Rangers }, Ark.team.unlockedTroops);
            Assert.Equal(0, Ark.resources.data);
            Assert.Equal(4, Ark.team.nbTechpriestSlots);
            Assert.Equal(2, Ark.team.nbTroopSlots);
            // Not an ironman game: nothing is written until the player saves.
            Assert.Empty(SaveManager.GetAllSaveStates());
        }

        [Fact]
        public void IronmanGameIsWrittenToItsSlotAtOnce()
        {
            // An ironman start is written at once into slot 0 with both of its files, and it is
            // the only save.
            GameNewSaveState.NewGame(new GameNewSaveState.Data { ironmanMod = true, difficulty = GameplayConfig.DIFFICULTY.IMPOSSIBLE });

            string slot = Path.Combine(DataPath, "Saves", "0");
            Assert.True(File.Exists(Path.Combine(slot, "SaveState.sav")));
            Assert.True(File.Exists(Path.Combine(slot, "Meta.sav")));
            SaveState written = Assert.Single(SaveManager.GetAllSaveStates());
            Assert.True(written.data.ironman);
            Assert.Equal(0, written.data.index);
        }

        // Achievements stay on for harder settings (the default troop's achievement comes with the new game); an easier
        // one turns them off for the whole campaign.
        [Fact]
        public void EasierSettingsTurnTheCampaignsAchievementsOff()
        {
            GameNewSaveState.NewGame(new GameNewSaveState.Data { extraNecron = 50, canticle = 0 });
            Assert.Contains(AchievementConfig.ACH_BASE_16.steamId, Store.UnlockedAchievements);

            // Initializing the platform again before the second campaign lets the final check see
            // only what that campaign unlocked.
            GameInitialize.InitializePlatform();
            GameNewSaveState.Data easier = new GameNewSaveState.Data { extraNecron = -25 };
            GameNewSaveState.NewGame(easier);

            // One easier option, a negative extra necron, is enough to switch achievements off
            // both in the settings data and in the started campaign.
            Assert.True(easier.AchievementsDisabled());
            Assert.True(Ark.Settings.AchievementsDisabled());
            Assert.Empty(Store.UnlockedAchievements);
        }

        [Fact]
        public void AchievementRulesCompareEachOptionWithTheDefault()
        {
            // The default keeps achievements. Each line below moves one option away from it, and
            // each such change disables them.
            Assert.False(GameNewSaveState.Data.Default.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { awakening = false }.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { awakeningRoom = 1 }.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { tpLife = 25 }.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { blackstoneStart = 600 }.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { canticle = 5 }.AchievementsDisabled());
            Assert.True(new GameNewSaveState.Data { glyphEvent = false }.AchievementsDisabled());
            // Harder choices keep achievements and make the special ones reachable.
            GameNewSaveState.Data harder = new GameNewSaveState.Data { availableWeapon = 2, aoeWeapon = false, blackstoneStart = 0, canticle = 0, necronLife = 50 };
            Assert.False(harder.AchievementsDisabled());
            Assert.True(harder.MeleeWeaponOnlyAchievementUnlockable());
            Assert.True(harder.AoeWeaponDisabledAchievementUnlockable());
            Assert.True(harder.BlackstoneStartAchievementUnlockable());
            Assert.True(harder.CanticleAchievementUnlockable());
            Assert.False(GameNewSaveState.Data.Default.CanticleAchievementUnlockable());
        }

        // A melee-only campaign starts without the ranged blueprint; the expansion's blueprint needs both the licence and the
        // campaign's choice of the expansion.
        [Fact]
        public void DefaultBlueprintsFollowTheWeaponChoiceAndTheExpansionLicence()
        {
            // A melee-only choice drops the ranged blueprint and keeps the melee one. Without the
            // licence, choosing the expansion gives no expansion blueprint; with the licence but
            // without the choice, there is none either; only both together unlock it.
            GameNewSaveState.NewGame(new GameNewSaveState.Data { availableWeapon = 2, heretekDlc = true });
            Assert.False(Ark.tech.IsBlueprintUnlocked(assets.RangedWeapon));
            Assert.True(Ark.tech.IsBlueprintUnlocked(assets.MeleeWeapon));
            Assert.False(Ark.tech.IsBlueprintUnlocked(assets.HeretekWeapon));

            Store.GrantDlcForTest(DlcConfig.DLC_HERETECK);
            GameNewSaveState.NewGame(new GameNewSaveState.Data { heretekDlc = false });
            Assert.True(Ark.tech.IsBlueprintUnlocked(assets.RangedWeapon));
            Assert.False(Ark.tech.IsBlueprintUnlocked(assets.HeretekWeapon));

            GameNewSaveState.NewGame(new GameNewSaveState.Data { heretekDlc = true });
            Assert.True(Ark.tech.IsBlueprintUnlocked(assets.HeretekWeapon));
        }
    }
}
