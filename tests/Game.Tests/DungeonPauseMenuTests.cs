/*
 * Drives the expedition pause menu through the dungeon's UIManager. Enter builds an
 * ExplorationScene with one 10-health ranger and picks up the window manager and the pause window.
 * The battle test builds the same windows from a BattleBuilder instead. OpenMenu dispatches the
 * menu button event, and the tests then press window buttons directly. Settle steps the engine
 * between presses so each window reacts. Reflection helpers read private button references and
 * InputManager's providersActive flag. The static isDisplayed flag is reset in the constructor and
 * in Dispose so no test sees another's menu state.
 */
using System;
using System.Linq;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Contexts;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI;
using Mechanicus.UI.Window;
using UnityEngine;
using Xunit;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;

namespace Game.Tests
{
    /// <summary>
    /// The pause menu of an expedition, wired by the dungeon's UIManager: opened by the menu
    /// button of the exploration, each of its buttons reaching the game's own handlers.
    /// </summary>
    public class DungeonPauseMenuTests : EngineTest, IDisposable
    {
        /// <summary>
        /// Each of these four fields stays null until Enter or the battle test sets it.
        /// </summary>
        ExplorationScene scene;
        BattleBuilder battle;
        UIWindowManager windows;
        UIWindowMenuPauseDungeon pause;

        public DungeonPauseMenuTests()
        {
            // isDisplayed is static and outlives test instances; clearing it makes OpenMenu's
            // assert reflect this test alone.
            UIWindowMenuPauseDungeon.isDisplayed = false;
        }

        public new void Dispose()
        {
            // Each test makes a scene or a battle, not both, hence the null-conditional calls.
            scene?.Dispose();
            battle?.Dispose();
            UIWindowMenuPauseDungeon.isDisplayed = false;
            base.Dispose();
        }

        /// <summary>
        /// Starts the expedition of a mission, with the windows of the dungeon's interface its
        /// scene loads beside it.
        /// </summary>
        Deployment Enter(System.Func<ExplorationScene, Mission> newMission)
        {
            // Made here rather than in the constructor because the battle test uses no exploration
            // scene.
            scene = new ExplorationScene();
            Mission mission = newMission(scene);
            Deployment deployment = scene.Deploy(mission, scene.NewRanger(10));
            scene.Enter();
            // The window manager and pause window are read only after Enter has set up the
            // dungeon's interface.
            windows = UIManager.windowManager;
            pause = windows.GetWindow<UIWindowMenuPauseDungeon>();
            // The rows of the save lists scroll their list with the gamepad.
            foreach (UIWindow list in new UIWindow[] { windows.GetWindow<UIWindowSaveGame>(), windows.GetWindow<UIWindowLoadGame>() })
                Field<MonoBehaviour>(list, "prefabSaveStateItem").gameObject.AddComponent<UiButtonGamepadScrollbar>();
            // Returned so a test can check the deployment's mission state afterwards.
            return deployment;
        }

        /// <summary>The menu button of the exploration (TaskExploIdle), then the menu opens.</summary>
        void OpenMenu()
        {
            // Fires the same event as the exploration's menu button.
            InputEvents.OnBtnMenuClicked.Dispatch();
            Settle();
            Assert.True(UIWindowMenuPauseDungeon.isDisplayed);
        }

        static void Settle()
        {
            // A fixed count of 10 frames with no exit condition; a window that needs more frames
            // fails the assert that follows.
            for (int i = 0; i < 10; i++)
                EngineLoop.Step();
        }

        static bool Shown(UIWindow window)
        {
            // activeSelf reads only the object's own flag, not whether a parent is inactive.
            return window.gameObject.activeSelf;
        }

        static bool Shown(UIButton button)
        {
            return button.gameObject.activeSelf;
        }

        static T Field<T>(object target, string name)
        {
            // Type.GetField with NonPublic does not find private fields declared on base classes.
            // The field must therefore be declared on the runtime type, or GetValue is called on
            // null and throws.
            return (T) target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        static bool ProvidersActive()
        {
            // A static private flag; true means the input providers were switched back on after
            // the menu or battle.
            return (bool) typeof(InputManager).GetField("providersActive", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void SaveWritesTheExpeditionAndLoadingItFromTheMenuResumesIt()
        {
            Enter(s => s.NewMission(s.NewDialogEvent("Goal")));
            // Kept so the squad can walk back here after saving, making the load's effect visible.
            RoomTile start = scene.CurrentRoom;
            scene.Trigger(scene.DoorOut());
            Vector2 savedRoom = scene.CurrentRoom.GetPosition();
            OpenMenu();

            pause.BtnSaveGame();
            Settle();
            windows.GetWindow<UIWindowSaveGame>().NewSave();
            UIWindowInfo info = windows.GetWindow<UIWindowInfo>();
            // The info window appears once the save is written; up to 600 frames are allowed.
            Assert.True(EngineLoop.RunUntil(() => Shown(info), 600));
            // Exactly one save of the NORMAL type must exist, and it is the one loaded later.
            SaveState saved = Assert.Single(SaveManager.GetAllSaveStates(), s => s.data.type == SaveState.Data.TYPE.NORMAL);
            Assert.True(saved.IsState(SaveState.Data.STATE.DUNGEON));

            // Back to the game, the squad walks on; then the save is loaded from the menu.
            info.BtnValidate();
            Settle();
            windows.GetWindow<UIWindowSaveGame>().BtnClose();
            Settle();
            pause.BtnBackGame();
            Settle();
            Assert.False(UIWindowMenuPauseDungeon.isDisplayed);
            Assert.False(GameContextSystem.HasContext(GameContextDungeonPauseMenu.Instance, 2));
            // Moving back to the start room means the restored room differs from the current one.
            scene.Trigger(scene.DoorTo(start));
            Assert.Equal(start.GetPosition(), scene.CurrentRoom.GetPosition());
            OpenMenu();
            pause.BtnLoadGame();
            Settle();
            UIWindowLoadGame load = windows.GetWindow<UIWindowLoadGame>();
            // Picks the load-list row whose save index matches the save made above.
            Field<Transform>(load, "containerItems").GetComponentsInChildren<UIWindowLoadGameItem>().First(i => Field<SaveState>(i, "saveState").data.index == saved.data.index).BtnLoad();

            // Kept so the wait below can tell a freshly loaded dungeon object from the old one.
            GameObject before = DungeonManager.go;
            // Waits for a new dungeon object with loading finished, then lets the scene settle.
            Assert.True(EngineLoop.RunUntil(() => DungeonManager.go != null && DungeonManager.go != before && !DungeonManager.isLoadingSave, 600) && scene.Settle());
            scene.AssertNoFaults();
            Assert.Equal(savedRoom, scene.CurrentRoom.GetPosition());
            Assert.False(Shown(load));
        }

        [Fact]
        public void BackToTheShipAsksFirstThenEvacuatesTheSquadToTheHub()
        {
            Deployment deployment = Enter(s => s.NewMission(s.NewDialogEvent("Goal")));
            OpenMenu();
            // A plain mission offers only the evacuation button.
            Assert.True(Shown(Field<UIButton>(pause, "btnBackShip")));
            Assert.False(Shown(Field<UIButton>(pause, "btnSkipTutorial")));
            Assert.False(Shown(Field<UIButton>(pause, "btnSkipBattle")));

            // Cancelling the warning goes back to the menu and leaves the mission on.
            pause.BtnBackShip();
            Settle();
            UIWindowWarning warning = windows.GetWindow<UIWindowWarning>();
            Assert.True(Shown(warning));
            warning.BtnCancel();
            Settle();
            Assert.True(UIWindowMenuPauseDungeon.isDisplayed);
            Assert.NotNull(DungeonManager.mission);

            pause.BtnBackShip();
            Settle();
            // Validating the warning starts the evacuation.
            warning.BtnValidate();

            // Evacuation loads the meta game state.
            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));
            scene.AssertNoFaults();
            // Leaving through the menu marks the mission as failed.
            Assert.Equal(MissionData.MISSION_STATE.FAILED, deployment.missionState);
            Assert.Null(DungeonManager.mission);
            Assert.True(ProvidersActive());
        }

        [Fact]
        public void ATutorialOffersSkippingItInsteadOfEvacuationAndTheSkipEndsTheTutorial()
        {
            Enter(s =>
            {
                Mission tutorial = s.NewMission(s.NewDialogEvent("Goal"));
                // The tutorial flag swaps the evacuation button for the skip-tutorial button.
                tutorial.isTutorial = true;
                return tutorial;
            });
            OpenMenu();
            Assert.True(Shown(Field<UIButton>(pause, "btnSkipTutorial")));
            Assert.False(Shown(Field<UIButton>(pause, "btnBackShip")));

            pause.BtnSkipTutorial();
            Settle();
            windows.GetWindow<UIWindowWarning>().BtnValidate();

            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));
            scene.AssertNoFaults();
            // Skipping records the intro tutorial as ended in the save.
            Assert.True(SaveManager.Get().dataArk.story.IsIntroTutorialEnded());
            Assert.True(ProvidersActive());
        }

        [Fact]
        public void AMissionThatForbidsEvacuationHidesBackToTheShip()
        {
            Enter(s =>
            {
                Mission mission = s.NewMission(s.NewDialogEvent("Goal"));
                // With cantEvacuate set, neither evacuation nor skip-tutorial is offered.
                mission.cantEvacuate = true;
                return mission;
            });

            OpenMenu();

            Assert.False(Shown(Field<UIButton>(pause, "btnBackShip")));
            Assert.False(Shown(Field<UIButton>(pause, "btnSkipTutorial")));
        }

        [Fact]
        public void SkipBattleClosesTheMenuAndWinsTheBattleAtOnce()
        {
            // A battle takes the place of the exploration scene, so scene stays null in this test.
            battle = new BattleBuilder();
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 6));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 2, 3), 6, 6);
            battle.Launch();
            // The techpriest is deployed at 0,0 and the warrior was placed at 6,6.
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            windows = UIManager.windowManager;
            // The pause window comes from the battle's UIManager, read after the battle has
            // started.
            pause = windows.GetWindow<UIWindowMenuPauseDungeon>();
            // The mission buttons of the menu, which the battle's builder leaves out.
            foreach (string button in new[] { "btnSkipTutorial", "btnBackShip", "btnSkipBattle" })
                pause.Set(button, DungeonUiScene.Child<UIButtonGreen>(pause.gameObject, button));

            OpenMenu();
            Assert.True(Shown(Field<UIButton>(pause, "btnSkipBattle")));
            pause.BtnSkipBattle();

            // Skipping wins at once, and the explore task restarts from the battle.
            Assert.True(BattleBuilder.Until(() => CurrentTask() is TaskExploStartFromBattle));
            Assert.Equal(BattleManager.STATE.VICTORY, BattleManager.battleData.state);
            Assert.False(BattleManager.InBattle());
            Assert.False(UIWindowMenuPauseDungeon.isDisplayed);
            // The input providers are active again after the battle ends.
            Assert.True(ProvidersActive());
        }
    }
}
