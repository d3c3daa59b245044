/*
 * Drives whole expeditions through the engine loop and checks how each turns out. Each test builds
 * its mission, squad and events through the shared ExplorationScene, then enters the dungeon. It
 * then acts the way the player's UI would: dispatched input events, raw gamepad actions and chosen
 * dialog choices. Finally it asserts on DungeonManager, SaveManager, BattleManager and the loaded
 * scenes. The required order is: configure the scene, Deploy, then Enter or GoToDungeon, act, then
 * run the loop until it is idle, settled or a game state is loaded. Snapshot turns the visible
 * expedition into sorted text so a save and a reload can be compared line by line, and ArkRanger,
 * LordMission and HeretekMission build the setups several tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mechanicus;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenveVik.Inputs;

namespace Game.Tests
{
    /// <summary>
    /// Expeditions as the player plays them: the squad sent from the ark, the doors taken, the
    /// awakening rising, a save resumed, the mission left, the expansion's missions.
    /// </summary>
    public class ExplorationTests : EngineTest, IDisposable
    {
        /// <summary>
        /// Holds the mission, assets, story and platform each test configures before entering;
        /// xUnit makes a new instance of the test class per fact, so this scene is never shared
        /// between tests.
        /// </summary>
        readonly ExplorationScene scene;

        public ExplorationTests()
        {
            scene = new ExplorationScene();
        }

        /// <summary>
        /// Because this class lists IDisposable itself, the interface call xUnit makes maps to this
        /// method rather than the hidden base one. The scene is disposed first, then the engine
        /// base.
        /// </summary>
        public new void Dispose()
        {
            scene.Dispose();
            base.Dispose();
        }

        [Fact]
        public void InitializeStartsTheDeployedMissionInTheStartRoomAndAutosaves()
        {
            // The objective event has a single choice that ends it, so the mission can be finished
            // from it.
            DungeonEvent goal = scene.NewDialogEvent("Goal", ExplorationScene.Choice("Leave", new DungeonEventDialogActionEnd()));
            Mission mission = scene.NewMission(goal);
            // Two rangers with different health, 10 and 12, so the count of living playable units
            // below must be 2.
            scene.Deploy(mission, scene.NewRanger(10), scene.NewRanger(12));

            scene.Enter();

            scene.AssertNoFaults();
            // The exploration scene, the dungeon UI scene and the battle config scene must all be
            // loaded together; the scene name is the failure message.
            Assert.All(new[] { "Exploration", SceneConfig.DUNGEON_UI_SCENE_NAME, SceneConfig.BATTLE_CONFIG_SCENE_NAME }, name => Assert.True(SceneManager.GetSceneByName(name).isLoaded, name));
            Assert.Same(mission, DungeonManager.mission);
            Assert.Equal(1234, DungeonManager.missionSeed);
            Assert.Equal(2, DungeonManager.GetAllMechanicusPlayableNotDead().Count);
            Assert.NotNull(DungeonManager.GetNecron());
            RoomTile start = DungeonManager.map.GetStartRoom();
            // InRange is inclusive, so a generated map of 9 to 13 rooms passes.
            Assert.InRange(DungeonManager.map.GetRoomTiles().Count(), 9, 13);
            Assert.Same(start, scene.CurrentRoom);
            Assert.True(start.IsVisited());
            // Only the start room is visited right after entering; no other room is marked.
            Assert.Equal(1, DungeonManager.map.GetRoomTiles().Count(room => room.IsVisited()));
            Assert.Contains(start.GetNodeEvents(), e => e.GetDungeonEvent() == scene.startEvent);
            Assert.NotNull(scene.FindEvent(goal));
            // Each road between rooms is expected to carry two door events, one on each side, so
            // doors equal twice the connection count.
            Assert.Equal(2 * DungeonManager.map.GetRoomConnections().Count, DungeonManager.map.GetAllEvents().Count(e => e is INodeDungeonEventDoor));
            // Entering writes exactly one save, and it must be typed as an autosave.
            SaveState autosave = Assert.Single(SaveManager.GetAutoSaveStates());
            Assert.Equal(SaveState.Data.TYPE.AUTOSAVE, autosave.data.type);
        }

        [Fact]
        public void TakingADoorWalksTheRoadToTheNextRoomAndRaisesTheAwakeningOnce()
        {
            DungeonEvent goal = scene.NewDialogEvent("Goal", ExplorationScene.Choice("Leave", new DungeonEventDialogActionEnd()));
            scene.Deploy(scene.NewMission(goal), scene.NewRanger(10));
            scene.Enter();
            RoomTile start = scene.CurrentRoom;
            INodeDungeonEventDoor door = scene.DoorOut();
            // A door joins two rooms; whichever end is not the start room is the destination.
            RoomTile next = DungeonManager.map.GetRoom(door.GetRoom1() == start.GetPosition() ? door.GetRoom2() : door.GetRoom1());

            // Dispatching the door node is the same signal a click on it sends.
            InputEvents.OnEventTriggered.Dispatch(door);
            // RunUntilIdle must return true, meaning the walk finished rather than timing out.
            Assert.True(scene.RunUntilIdle());

            scene.AssertNoFaults();
            Assert.Same(next, scene.CurrentRoom);
            Assert.True(next.IsVisited());
            // Visited rooms are ordered with the start first, so the comparison holds whatever
            // order they are stored in; exactly the two rooms must be present.
            Assert.Equal(new[] { start.GetPosition(), next.GetPosition() }, scene.Squad.data.visitedRooms.OrderBy(p => p == start.GetPosition() ? 0 : 1));
            // Entering one new room leaves the awakening at 2.
            Assert.Equal(2, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            NodeDungeonPointer pointer = Assert.Single(DungeonManager.map.GetMechanicusPointers());
            Assert.Same(next, DungeonManager.map.GetRoomAtCell(pointer.data.position));
            // The squad's pointer sits on the grid cell of the new room, and its transform is at
            // that cell's world position.
            Assert.Equal(DungeonManager.map.GridToWorld(pointer.data.position), pointer.transform.position);

            // Going back costs nothing: the start room was visited.
            InputEvents.OnEventTriggered.Dispatch(scene.DoorTo(start));
            Assert.True(scene.RunUntilIdle());
            Assert.Same(start, scene.CurrentRoom);
            // The value stays at 2 after the walk back.
            Assert.Equal(2, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
        }

        [Fact]
        public void TheGamepadsRoomMoveTakesTheDoorToTheHighlightedRoom()
        {
            // The main menu locks the controller the expedition is played with: a gamepad.
            GameObject input = new GameObject("EventSystem");
            // Components added while the object is inactive get their Awake only on
            // SetActive(true), so the input module is already set on ControllerManager when it
            // wakes.
            input.SetActive(false);
            ControllerManager controllers = input.AddComponent<ControllerManager>().Set("standaloneInputModule", input.AddComponent<RewiredStandaloneInputModule>());
            input.SetActive(true);
            // Forces the gamepad scheme regardless of which device is connected.
            controllers.SetOverrideControllerType(ControllerManager.CONTROLLER_TYPE.GAMEPAD);
            // The cursor, unused, rests mid-screen, away from the borders that scroll the view.
            UnityEngine.Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), scene.NewRanger(10));
            scene.Enter();
            RoomTile start = scene.CurrentRoom;

            // The right shoulder highlights a room; exactly one room must have its hovered flag
            // set, and it must neighbour the start room.
            InputManager.TriggerInputAction(InputEnum.RAW.RIGHT_SHOULDER_1, false);
            RoomTile next = Assert.Single(DungeonManager.map.GetRoomTiles(), room => room.Wired<bool>("hovered"));
            Assert.Contains(next, start.GetNeighbors());
            // The top-row action takes the door to the highlighted room.
            InputManager.TriggerInputAction(InputEnum.RAW.ACTION_TOP_ROW_1, false);
            Assert.True(scene.RunUntilIdle());
            // The camera reaches the room highlighted next, beyond the battle grid.
            EngineLoop.Run(60);

            scene.AssertNoFaults();
            Assert.Same(next, scene.CurrentRoom);
            // A move made with the gamepad raises the awakening by the same 2 as a clicked door.
            Assert.Equal(2, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
        }

        [Fact]
        public void CrossingAnAwakeningLevelActivatesAModifierAndGivesItsBuffsToTheNecrons()
        {
            // The modifier gives the necrons a buff of +2 max health; it is the only modifier the
            // scene offers.
            DungeonModifier vigil = ScriptableObject.CreateInstance<DungeonModifier>();
            vigil.name = "Vigil";
            vigil.necronsBuffs.Add(new BuffPlayerUpdateHpMax { hp = 2 });
            scene.UseModifiers(vigil);
            // Overridden sets the action's overrideAwakening and overridedAwakening fields so the
            // choice raises the awakening by exactly 12 and then ends the event.
            DungeonEvent alarm = scene.NewDialogEvent("Alarm", ExplorationScene.Choice("Ring",
                ExplorationScene.Overridden(new DungeonEventDialogActionRewardIncreaseAwakening(), "overrideAwakening", "overridedAwakening", 12),
                new DungeonEventDialogActionEnd()));
            // The alarm is placed as the start event, so it can be triggered without walking
            // anywhere.
            scene.UseStartEvent(alarm);
            scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), scene.NewRanger(10));
            scene.Enter();
            INodeDungeonEvent node = scene.FindEvent(alarm);
            // No modifier is active before the awakening crosses level 1.
            Assert.Null(DungeonManager.GetDungeonModifier(AWAKE_LEVEL.LEVEL_1));

            scene.Trigger(node);
            // Choosing raises the value from 0 to 12. That crosses level 1 but, unlike the 25 in
            // the next test, not level 2.
            scene.Choose(node, 0);

            // The popup of the new level waits for the player.
            Assert.Contains(InputManager.GetContext<InputContextUINecronAwakening>(), InputManager.GetAllContexts());
            Assert.Equal(AWAKE_LEVEL.LEVEL_1, DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel());
            Assert.Same(vigil, DungeonManager.GetDungeonModifier(AWAKE_LEVEL.LEVEL_1));
            // The modifier's buff goes to the necron only; the squad must not receive it.
            BuffPlayerUpdateHpMax buff = Assert.Single(DungeonManager.GetNecron().data.buffs.Gets<BuffPlayerUpdateHpMax>());
            Assert.Equal(2, buff.hp);
            Assert.Empty(scene.Squad.data.buffs.Gets<BuffPlayerUpdateHpMax>());

            // Closing the popup lets the rest of the choice run, so the event ends afterwards.
            InputEvents.OnBtnContinueNecronAwakeningClicked.Dispatch();
            Assert.True(scene.RunUntilIdle());
            scene.AssertNoFaults();
            Assert.True(node.IsEnded);
            // The gauge keeps the full 12 even though only level 1 was crossed.
            Assert.Equal(12, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
        }

        [Fact]
        public void TwoLevelsReachedAtOnceGetDifferentModifiersThatStayWhenTheAwakeningGoesDown()
        {
            DungeonModifier vigil = ScriptableObject.CreateInstance<DungeonModifier>();
            vigil.name = "Vigil";
            DungeonModifier swarm = ScriptableObject.CreateInstance<DungeonModifier>();
            swarm.name = "Swarm";
            // Two modifiers are offered, so each of the two levels crossed below can get a
            // different one.
            scene.UseModifiers(vigil, swarm);
            // The first choice raises the awakening by 25, then moves to dialog A instead of
            // ending.
            DungeonEvent alarm = scene.NewDialogEvent("Alarm", ExplorationScene.Choice("Ring",
                ExplorationScene.Overridden(new DungeonEventDialogActionRewardIncreaseAwakening(), "overrideAwakening", "overridedAwakening", 25),
                new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.A }));
            // Dialog A lowers the awakening by 20, then ends the event.
            alarm.dialogs.Add(ExplorationScene.NewDialog(DungeonEventDialog.ID.A, ExplorationScene.Choice("Hush",
                ExplorationScene.Overridden(new DungeonEventDialogActionRewardReduceAwakening(), "overrideAwakening", "overridedAwakening", 20),
                new DungeonEventDialogActionEnd())));
            scene.UseStartEvent(alarm);
            scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), scene.NewRanger(10));
            scene.Enter();
            INodeDungeonEvent node = scene.FindEvent(alarm);
            scene.Trigger(node);

            scene.Choose(node, 0);
            // One popup closes after the jump to level 2.
            InputEvents.OnBtnContinueNecronAwakeningClicked.Dispatch();
            // The dialog the choice moved to waits for the player once the popup is closed.
            Assert.True(scene.Settle());
            Assert.Contains(InputManager.GetContext<InputContextExploEvent>(), InputManager.GetAllContexts());
            Assert.Equal(AWAKE_LEVEL.LEVEL_2, DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel());
            // Sorting by name makes the check independent of which modifier each level drew;
            // ordinal "Swarm" sorts before "Vigil", and the two must differ.
            Assert.Equal(new[] { swarm, vigil }, new[] { DungeonManager.GetDungeonModifier(AWAKE_LEVEL.LEVEL_1), DungeonManager.GetDungeonModifier(AWAKE_LEVEL.LEVEL_2) }.OrderBy(m => m.name));

            scene.Choose(node, 0);
            scene.AssertNoFaults();
            // 25 − 20 = 5, which drops below the level thresholds.
            Assert.Equal(5, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            // Both modifiers stay active even after the awakening goes down.
            Assert.Equal(2, DungeonManager.GetModifiers().Count);
        }

        /// <summary>What the player sees of the expedition: rooms, roads, events, squad, gauge.</summary>
        static List<string> Snapshot()
        {
            // One line per room, with visited and current flags read from the tile.
            List<string> lines = DungeonManager.map.GetRoomTiles()
                .Select(room => "room " + room.GetPosition() + (room.IsVisited() ? " visited" : "") + (room.Wired<bool>("current") ? " current" : ""))
                .ToList();
            // One line per event, with its name, room and whether it is started or ended.
            lines.AddRange(DungeonManager.map.GetAllEvents()
                .Select(e => "event " + e.GetDungeonEvent().name + " " + e.GetRoom() + (e.IsStarted ? " started" : "") + (e.IsEnded ? " ended" : "")));
            lines.Add("roads " + DungeonManager.map.GetRoomConnections().Count);
            // The current health of each playable unit, dead ones included.
            lines.AddRange(DungeonManager.GetAllMechanicusPlayable()
                .Select(unit => "unit " + ((INodeDestroyable) unit).GetLife().Get(EntityLife.TYPE.HEALTH)));
            // The squad's room and its resourceData, written as blackstone.
            lines.Add("squad in " + DungeonManager.GetMechanicus().data.room + " blackstone " + DungeonManager.GetMechanicus().data.resourceData);
            lines.Add("awakening " + DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            // Ordinal sorting removes any difference in enumeration order between the live
            // expedition and a reloaded one, so only content is compared.
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }

        [Fact]
        public void ASavedExpeditionResumesWithTheSameMapEventsAndSquadAndItsOpenDialog()
        {
            // Searching gives 30 data and 4 damage, then moves to dialog A, which leaves the event
            // open.
            DungeonEvent relic = scene.NewDialogEvent("Relic", ExplorationScene.Choice("Search",
                ExplorationScene.Overridden(new DungeonEventDialogActionRewardData(), "overrideData", "overridedData", 30),
                ExplorationScene.Overridden(new DungeonEventDialogActionRewardDamage(), "overrideDamage", "overridedDamage", 4),
                new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.A }));
            relic.dialogs.Add(ExplorationScene.NewDialog(DungeonEventDialog.ID.A, ExplorationScene.Choice("Leave", new DungeonEventDialogActionEnd())));
            scene.UseStartEvent(relic);
            // Two rangers with equal health, so the damage line below depends on health, not on
            // which ranger was hit.
            scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), scene.NewRanger(10), scene.NewRanger(10));
            scene.Enter();
            RoomTile start = scene.CurrentRoom;
            // Out and back again, so the save holds two visited rooms and a raised awakening.
            scene.Trigger(scene.DoorOut());
            scene.Trigger(scene.DoorTo(start));
            scene.Trigger(scene.FindEvent(relic));
            // The node is looked up again after triggering, so the reference is the one the event
            // opened on.
            INodeDungeonEvent opened = scene.FindEvent(relic);
            // After this choice dialog A is open, and the save must hold it.
            scene.Choose(opened, 0);
            List<string> before = Snapshot();

            // A normal save into the current save slot; the result must report success.
            TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.Get().data.index, out SaveResult saved);
            Assert.Equal(SaveResult.STATE.SUCCESS, saved.state);
            scene.LoadSave(SaveManager.Get().data.index);

            scene.AssertNoFaults();
            // The reloaded expedition must match the snapshot line for line.
            Assert.Equal(before, Snapshot());
            // At least one ranger shows 10 − 4 = 6 health from the relic's damage.
            Assert.Contains("unit 6", before);
            Assert.Contains("blackstone 30", before.Single(line => line.StartsWith("squad")));
            INodeDungeonEvent resumed = scene.FindEvent(relic);
            // Loading builds new event nodes, so the resumed node is a different object, yet it is
            // the open dungeon event and is still on dialog A.
            Assert.NotSame(opened, resumed);
            Assert.Same(resumed, DungeonManager.dungeonEvent);
            Assert.Equal(DungeonEventDialog.ID.A, resumed.EventDialog.id);

            scene.Choose(resumed, 0);
            Assert.True(resumed.IsEnded);
            // Leaving through dialog A ends the event and returns exploration to its idle task.
            Assert.IsType<TaskExploIdle>(CurrentTask());
        }

        [Fact]
        public void LoadingASaveMadeBeforeAnEventWasOpenedResumesWithoutThatEvent()
        {
            DungeonEvent relic = scene.NewDialogEvent("Relic", ExplorationScene.Choice("Leave", new DungeonEventDialogActionEnd()));
            scene.UseStartEvent(relic);
            scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), scene.NewRanger(10));
            scene.Enter();
            // The save is taken before the relic is opened; its result is not checked here.
            TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.Get().data.index, out SaveResult saved);
            scene.Trigger(scene.FindEvent(relic));
            Assert.NotNull(DungeonManager.dungeonEvent);

            scene.LoadSave(SaveManager.Get().data.index);

            scene.AssertNoFaults();
            // Loading restores the state from before the event was opened, so no event is open and
            // the relic has not started.
            Assert.Null(DungeonManager.dungeonEvent);
            Assert.False(scene.FindEvent(relic).IsStarted);
            Assert.IsType<TaskExploIdle>(CurrentTask());
        }

        /// <summary>The ark knows the ranger as an unlocked troop, so its results are kept.</summary>
        EntityData ArkRanger(int health)
        {
            // The ranger's base data is wrapped in a ranger blueprint and registered as unlocked
            // on the ark team before deploying.
            EntityData ranger = scene.NewRanger(health);
            TroopBlueprint blueprint = scene.Asset(ScriptableObject.CreateInstance<TroopBlueprint>());
            blueprint.troop = ranger.baseData;
            blueprint.type = EntityDataBase.TYPE.SKITARII_RANGER;
            SaveManager.Get().dataArk.team.UnlockedTroop(blueprint);
            return ranger;
        }

        [Fact]
        public void EvacuatingFillsTheDeploymentAsAFailureClearsTheDungeonAndGoesToTheHub()
        {
            Deployment deployment = scene.Deploy(scene.NewMission(scene.NewDialogEvent("Goal")), ArkRanger(10));
            scene.Enter();
            // One door taken: 2 discovered rooms and an awakening of 2 by the time of evacuation.
            scene.Trigger(scene.DoorOut());
            // The squad's resources are set directly, so the earned value can be traced as 40.
            scene.Squad.data.resourceData = 40;

            // The mission-cancel button is the evacuation.
            InputEvents.OnBtnMissionCancel.Dispatch();
            // RunUntilLoaded must reach the hub's game state.
            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));

            scene.AssertNoFaults();
            // Evacuating counts as a failure, yet the deployment keeps the 40 data, the gauge at 2
            // and both discovered rooms.
            Assert.Equal(MissionData.MISSION_STATE.FAILED, deployment.missionState);
            Assert.Equal(40, deployment.dataEarned);
            Assert.Equal(2, deployment.awakeGauge.GetAwakeValue());
            Assert.Equal(2, deployment.stats.discoveredRooms);
            // One troop result, for the unlocked ranger, with its untouched 10 health.
            Assert.Equal(new[] { 10 }, Assert.Single(deployment.troopResult.Values).lifeCurrents);
            // The dungeon save data, mission and map are cleared, and all three dungeon scenes are
            // unloaded.
            Assert.Null(SaveManager.Get().dataDungeon);
            Assert.Null(DungeonManager.mission);
            Assert.Null(DungeonManager.map);
            Assert.False(SceneManager.GetSceneByName("Exploration").isLoaded);
            Assert.False(SceneManager.GetSceneByName(SceneConfig.DUNGEON_UI_SCENE_NAME).isLoaded);
            Assert.False(SceneManager.GetSceneByName(SceneConfig.BATTLE_CONFIG_SCENE_NAME).isLoaded);
        }

        [Fact]
        public void EndingTheObjectiveEventSucceedsOnceTheEndMessageIsClosed()
        {
            // Zeroed before deployment; the door tests leave this setting as it is, and there one
            // new room gives an awakening of 2.
            SaveManager.Get().dataArk.Settings.AwakeningRoom = 0;
            DungeonEvent goal = scene.NewDialogEvent("Goal", ExplorationScene.Choice("Claim", new DungeonEventDialogActionEnd()));
            Deployment deployment = scene.Deploy(scene.NewMission(goal), ArkRanger(10));
            scene.Enter();
            INodeDungeonEvent node = scene.FindEvent(goal);
            // WalkTo moves the squad to the objective's room before triggering it.
            scene.WalkTo(DungeonManager.map.GetRoom(node.GetRoom()));
            scene.Trigger(node);

            // The visited count is taken before the end, so it can be compared with the
            // deployment's discovered rooms.
            int visited = scene.Squad.data.visitedRooms.Count;

            scene.Choose(node, 0);
            // The success message waits for the player.
            Assert.Contains(InputManager.GetContext<InputContextExploEvent>(), InputManager.GetAllContexts());
            // While the success message waits, the deployment has not received the awakening gauge
            // yet.
            Assert.Null(deployment.awakeGauge);

            // Closing the end message is what completes the mission.
            InputEvents.OnDialogEventEndActionTriggered.Dispatch();
            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));
            scene.AssertNoFaults();
            Assert.Equal(MissionData.MISSION_STATE.SUCCESS, deployment.missionState);
            Assert.NotNull(deployment.awakeGauge);
            // The discovered rooms recorded on the deployment match the rooms the squad visited.
            Assert.Equal(visited, deployment.stats.discoveredRooms);
            Assert.Null(SaveManager.Get().dataDungeon);
        }

        [Fact]
        public void SkippingTheTutorialEndsItForGoodAndGoesBackToTheHub()
        {
            Mission tutorial = scene.NewMission(scene.NewDialogEvent("Goal"));
            // The deployed mission is flagged as the tutorial.
            tutorial.isTutorial = true;
            Deployment deployment = scene.Deploy(tutorial, scene.NewRanger(10));
            scene.Enter();

            InputEvents.OnBtnSkipTutorial.Dispatch();
            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));

            scene.AssertNoFaults();
            // Skipping the tutorial marks the intro tutorial as ended on the ark's story, detaches
            // the mission from the deployment, counts as a failure and clears the dungeon save.
            Assert.True(SaveManager.Get().dataArk.story.IsIntroTutorialEnded());
            Assert.Null(deployment.Mission);
            Assert.Equal(MissionData.MISSION_STATE.FAILED, deployment.missionState);
            Assert.Null(SaveManager.Get().dataDungeon);
        }

        /// <summary>The last mission of the campaign, with the side missions that choose its ending left undone.</summary>
        Mission LordMission(DungeonEvent lord)
        {
            Mission lordMission = scene.NewMission(lord);
            // The mission hides its success and is set as the story's lord mission. The two
            // side-mission lists each hold one untouched mission.
            lordMission.missionSuccessHide = true;
            scene.story.lordSzaregonMission = lordMission;
            scene.story.scaevolaMissions = new List<Mission> { scene.NewMission() };
            scene.story.videxMissions = new List<Mission> { scene.NewMission() };
            return lordMission;
        }

        [Fact]
        public void WinningTheLordsMissionEndsTheGameWithVictory()
        {
            SaveManager.Get().dataArk.Settings.AwakeningRoom = 0;
            DungeonEvent lord = scene.NewDialogEvent("Lord", ExplorationScene.Choice("Slay", new DungeonEventDialogActionEnd()));
            scene.Deploy(LordMission(lord), scene.NewRanger(10));
            scene.Enter();
            INodeDungeonEvent node = scene.FindEvent(lord);
            scene.WalkTo(DungeonManager.map.GetRoom(node.GetRoom()));
            scene.Trigger(node);

            // No end message is dispatched here: choosing alone must lead to the victory ending.
            scene.Choose(node, 0);

            // The victory ending state is loaded instead of the hub, and the mission is cleared.
            Assert.True(scene.RunUntilLoaded(GameStateConfig.endingVictory));
            scene.AssertNoFaults();
            Assert.Null(DungeonManager.mission);
        }

        [Fact]
        public void LosingABattleOfTheLordsMissionEndsTheGameWithDefeat()
        {
            // The lord event has no choices; the defeat comes from a battle instead.
            Mission lordMission = LordMission(scene.NewDialogEvent("Lord"));
            scene.Deploy(lordMission, scene.NewRanger(10));
            scene.Enter();

            // The battle's leave task hands the lost battle back to the exploration.
            BlackboxManager.StartCleanTask(new TaskExploStartFromBattle(new BattleData { state = BattleManager.STATE.DEFEAT }));
            // The defeat first shows a message in the exploration event context, which must be
            // closed.
            Assert.True(scene.Settle());
            Assert.Contains(InputManager.GetContext<InputContextExploEvent>(), InputManager.GetAllContexts());
            InputEvents.OnDialogEventEndActionTriggered.Dispatch();

            // The defeat ending state is loaded instead of the hub.
            Assert.True(scene.RunUntilLoaded(GameStateConfig.endingDefeat));
            scene.AssertNoFaults();
            Assert.Null(DungeonManager.mission);
        }

        /// <summary>A mission of the expansion: its events, one after the other, lead to a battle in the room.</summary>
        Mission HeretekMission(RoomData room, params DungeonEvent[] events)
        {
            // Sets the mission's dlcHeretek field, gives it the battle room, and hides its
            // success.
            Mission mission = scene.NewMission(events).Set("dlcHeretek", true);
            mission.dlcHeretekRoomData = room;
            mission.missionSuccessHide = true;
            return mission;
        }

        [Fact]
        public void AnExpansionMissionRunsItsEventsInOrderThenItsBattleThenGoesBackToTheHub()
        {
            // The battle room is named Arena and carries templates 1 and 3.
            RoomData arena = scene.NewBattleRoom("Arena", RoomTemplateData.TEMPLATE.TEMPLATE_1, RoomTemplateData.TEMPLATE.TEMPLATE_3);
            // The briefing switches the battle to template 3, then finishes its event.
            DungeonEvent briefing = scene.NewDialogEvent("Briefing", ExplorationScene.Choice("Flank",
                new DungeonEventDialogActionRewardDlcHeretekChangeTemplate { template = RoomTemplateData.TEMPLATE.TEMPLATE_3 },
                new DungeonEventDialogActionFinishEventDlcHeretek()));
            DungeonEvent approach = scene.NewDialogEvent("Approach", ExplorationScene.Choice("Go", new DungeonEventDialogActionFinishEventDlcHeretek()));
            Deployment deployment = scene.Deploy(HeretekMission(arena, briefing, approach), scene.NewRanger(10));
            // GoToDungeon is used here instead of Enter, so the test waits for the first event to
            // open by itself.
            scene.GoToDungeon();
            // RunUntil polls for up to 600 frames for an open event and a settled scene.
            Assert.True(EngineLoop.RunUntil(() => DungeonManager.dungeonEvent != null && scene.Settle(1), 600));
            INodeDungeonEvent first = DungeonManager.dungeonEvent;
            Assert.Same(briefing, first.GetDungeonEvent());

            scene.Choose(first, 0);
            // Finishing the first event must open the next one in the order given to
            // HeretekMission.
            INodeDungeonEvent second = DungeonManager.dungeonEvent;
            Assert.True(first.IsEnded);
            Assert.Same(approach, second.GetDungeonEvent());

            scene.Choose(second, 0);
            // Finishing the last event leads to deploying the squad in the battle.
            Assert.True(EngineLoop.RunUntil(() => CurrentTask() is TaskBattleDeployMechanicusEntities, 600));
            scene.AssertNoFaults();
            Assert.Equal("Arena", BattleManager.room.name);
            // The room, and the battle data, use template 3 as the briefing's choice asked.
            Assert.Equal(RoomTemplateData.TEMPLATE.TEMPLATE_3, BattleManager.room.template.GetTemplate());
            Assert.Equal(RoomTemplateData.TEMPLATE.TEMPLATE_3, BattleManager.battleData.template);

            // The battle's end check finds it won.
            BlackboxManager.StartCleanTask(new TaskBattleVictory());
            Assert.True(scene.RunUntilLoaded(GameStateConfig.meta));
            scene.AssertNoFaults();
            Assert.Equal(MissionData.MISSION_STATE.SUCCESS, deployment.missionState);
            // After the victory the hub is loaded and the Arena scene is unloaded.
            Assert.False(SceneManager.GetSceneByName("Arena").isLoaded);
        }

        [Fact]
        public void HeretekTechpriestsSpawnedFromOnePrefabKeepTheirOwnModelAndDataThroughASaveAndAHide()
        {
            // Both spawned techpriests share this one data object with 10 health.
            XenariteTechpriestDataBase heretek = scene.NewXenariteTechpriest(10);
            DungeonEvent approach = scene.NewDialogEvent("Approach", ExplorationScene.Choice("Go", new DungeonEventDialogActionFinishEventDlcHeretek()));
            // This battle room carries only template 1.
            scene.Deploy(HeretekMission(scene.NewBattleRoom("Arena", RoomTemplateData.TEMPLATE.TEMPLATE_1), approach), scene.NewRanger(10));
            scene.GoToDungeon();
            Assert.True(EngineLoop.RunUntil(() => DungeonManager.dungeonEvent != null && scene.Settle(1), 600));
            scene.Choose(DungeonManager.dungeonEvent, 0);
            Assert.True(EngineLoop.RunUntil(() => CurrentTask() is TaskBattleDeployMechanicusEntities, 600));
            // Two come into the battle from the prefab of their data, as the game spawns a unit.
            foreach (float x in new[] { 4.5f, 6.5f })
            {
                // Each spawn gets its own entity, but both entities reference the same data, at x
                // 4.5 and 6.5, z 4.5.
                IEntity entity = new XenariteTechpriest();
                entity.RefData = heretek;
                BattleBuilder.Run(new TaskEntitySpawnFactory(entity, new Vector3(x, 0f, 4.5f)));
            }

            // Saved mid-battle and reloaded, so the units below are the ones rebuilt from the
            // save.
            TaskSaveGame.Save(SaveState.Data.TYPE.NORMAL, SaveManager.Get().data.index, out SaveResult saved);
            Assert.Equal(SaveResult.STATE.SUCCESS, saved.state);
            scene.LoadSave(SaveManager.Get().data.index);
            // Units are looked up after the load, as the earlier ones are replaced.
            NodeXenariteTechpriest[] units = Search.INodeControllables.GetAll().OfType<NodeXenariteTechpriest>().ToArray();
            // A hide and then a show of the first unit are queued on the timeline;
            // BattleBuilder.Settle runs them.
            BlackboxManager.timeline.Append(new StepGameObjectHide(units[0].gameObject), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            BlackboxManager.timeline.Append(new StepGameObjectShow(units[0].gameObject), TimelineConfig.LAYER.DEFAULT, TimelineConfig.SUB_LAYER.DEFAULT);
            BattleBuilder.Settle();
            // Only the first unit takes 3 damage.
            BattleBuilder.Hurt(units[0], 3);

            scene.AssertNoFaults();
            Assert.Equal(2, units.Length);
            // Each unit's model must stay parented to its own transform after the hide and show.
            Assert.All(units, unit => Assert.Same(unit.transform, unit.model.transform.parent));
            // The units must not share data after the reload, even though they were spawned from
            // one data object.
            Assert.NotSame(units[0].data, units[1].data);
            // Damage stays on the first unit: 10 − 3 = 7, and the second keeps 10; the order
            // relies on the array order from the search.
            Assert.Equal(new[] { 7, 10 }, units.Select(unit => ((INodeDestroyable) unit).GetLife().Get(EntityLife.TYPE.HEALTH)));
        }

        [Fact]
        public void TheExpansionsMissionsAreOfferedOnlyWhenItIsOwnedAndTheCampaignPlaysIt()
        {
            Mission mission = scene.NewMission();
            Mission heretek = HeretekMission(scene.NewBattleRoom("Arena"));
            // The config's missions field is set to one plain mission and one expansion mission.
            MissionConfig config = ScriptableObject.CreateInstance<MissionConfig>().Set("missions", new List<Mission> { mission, heretek });
            // The campaign setting turns the expansion on, but the platform does not own it yet,
            // so only the plain mission is offered.
            SaveManager.Get().dataArk.Settings.HeretekDlc = true;

            Assert.Equal(new[] { mission }, config.GetAllAvailableMissions());

            // Once the platform grants the expansion, both missions are offered, in list order.
            scene.Platform.GrantDlcForTest(DlcConfig.DLC_HERETECK);
            Assert.Equal(new[] { mission, heretek }, config.GetAllAvailableMissions());

            // With the campaign setting off, the owned expansion's mission is hidden again.
            SaveManager.Get().dataArk.Settings.HeretekDlc = false;
            Assert.Equal(new[] { mission }, config.GetAllAvailableMissions());
        }
    }
}
