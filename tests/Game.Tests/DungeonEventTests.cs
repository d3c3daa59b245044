/*
 * Drives single dungeon events through an ExplorationScene, the way a player meets them. EnterWith
 * puts the event in the start room and the mission goal elsewhere, deploys one ranger and enters.
 * Each test then triggers the event node and picks choices by index. It checks what the choice's
 * actions changed: squad data, the awakening gauge, save data, ranger health, the current dialog,
 * the current task and DungeonManager.dungeonEvent. Every test instance builds its own scene in
 * the constructor and disposes it before the base teardown.
 */
using System;
using System.Linq;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Inputs;
using Xunit;
using static Game.Tests.ExplorationScene;

namespace Game.Tests
{
    /// <summary>
    /// Events of the dungeon as the player meets them: clicked in the room, their dialog shown,
    /// a choice clicked in the event panel.
    /// </summary>
    public class DungeonEventTests : EngineTest, IDisposable
    {
        /// <summary>
        /// Shared by EnterWith and every test; one scene per test instance, since xUnit makes a new
        /// instance for each test.
        /// </summary>
        readonly ExplorationScene scene;

        public DungeonEventTests()
        {
            scene = new ExplorationScene();
        }

        /// <summary>
        /// The scene is torn down before the engine test's own teardown runs.
        /// </summary>
        public new void Dispose()
        {
            scene.Dispose();
            base.Dispose();
        }

        /// <summary>Starts a mission whose start room holds the event; the objective lies elsewhere.</summary>
        INodeDungeonEvent EnterWith(DungeonEvent dungeonEvent, int health = 10)
        {
            scene.UseStartEvent(dungeonEvent);
            // A separate goal event with one ending choice, so the mission's objective is never
            // the event under test.
            DungeonEvent goal = scene.NewDialogEvent("Goal", Choice("Leave", new DungeonEventDialogActionEnd()));
            // The ranger starts with the given health, 10 by default; the damage and heal numbers
            // in the tests are traced from it.
            scene.Deploy(scene.NewMission(goal), scene.NewRanger(health));
            scene.Enter();
            return scene.FindEvent(dungeonEvent);
        }

        [Fact]
        public void ChoicesGiveTheirRewardsMoveTheDialogOnAndEndTheEvent()
        {
            Canticle canticle = scene.Asset(ScriptableObject.CreateInstance<Canticle>());
            Blueprint blueprint = scene.Asset(ScriptableObject.CreateInstance<Blueprint>());
            // START dialog, choice 0: 50 data, +3 cognition points, +3 awakening, a canticle, a
            // blueprint, every room revealed, then a switch to dialog A. Overridden sets a
            // reward's override flag and value through the named fields.
            DungeonEvent relic = scene.NewDialogEvent("Relic", Choice("Search",
                Overridden(new DungeonEventDialogActionRewardData(), "overrideData", "overridedData", 50),
                new DungeonEventDialogActionRewardCognitionPoint(3, TaskEventActionReward.TYPE.ADD),
                Overridden(new DungeonEventDialogActionRewardIncreaseAwakening(), "overrideAwakening", "overridedAwakening", 3),
                new DungeonEventDialogActionRewardCanticle(canticle, 1),
                new DungeonEventDialogActionRewardBlueprint().Set("overrideBlueprint", true).Set("overridedBlueprint", blueprint),
                new DungeonEventDialogActionRewardCartography { roomTileReveal = DungeonEventDialogAction.ROOMTILE_REVEAL.ALL },
                new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.A }));
            // Dialog A, choice 0: 3 damage, 2 heal, 1 awakening taken off, then the event ends.
            relic.dialogs.Add(NewDialog(DungeonEventDialog.ID.A, Choice("Pray",
                Overridden(new DungeonEventDialogActionRewardDamage(), "overrideDamage", "overridedDamage", 3),
                Overridden(new DungeonEventDialogActionRewardHeal(), "overrideHeal", "overridedHeal", 2),
                Overridden(new DungeonEventDialogActionRewardReduceAwakening(), "overrideAwakening", "overridedAwakening", 1),
                new DungeonEventDialogActionEnd())));
            INodeDungeonEvent node = EnterWith(relic);
            // Single also checks that the deployment holds exactly one playable unit.
            INodeDestroyable ranger = (INodeDestroyable) DungeonManager.GetAllMechanicusPlayable().Single();

            scene.Trigger(node);
            Assert.Same(node, DungeonManager.dungeonEvent);
            Assert.True(node.IsStarted);

            // Choice 0 of the START dialog runs all its actions in one click.
            scene.Choose(node, 0);
            scene.AssertNoFaults();
            Assert.Equal(50, scene.Squad.data.resourceData);
            Assert.Equal(3, scene.Squad.data.tacticalPoint);
            Assert.Equal(3, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            Assert.Contains(canticle, SaveManager.Get().dataArk.canticles.owneds);
            Assert.True(SaveManager.Get().dataArk.tech.IsBlueprintUnlocked(blueprint));
            Assert.All(DungeonManager.map.GetRoomTiles(), room => Assert.True(room.GetRoomTileData().revealEvent));
            Assert.Equal(DungeonEventDialog.ID.A, node.EventDialog.id);
            // Changing dialog keeps the event open, so the explore task stays on the event dialog.
            Assert.IsType<TaskExploEventDialog>(CurrentTask());

            scene.Choose(node, 0);
            scene.AssertNoFaults();
            // 10 health, minus 3 damage, plus 2 heal, gives 9.
            Assert.Equal(9, ranger.GetLife().Get(Mechanicus.Data.Entities.EntityLife.TYPE.HEALTH));
            // The gauge was 3 after the first choice; reducing by 1 gives 2.
            Assert.Equal(2, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            Assert.True(node.IsEnded);
            Assert.Null(DungeonManager.dungeonEvent);
            Assert.IsType<TaskExploIdle>(CurrentTask());
        }

        [Fact]
        public void RewardsThatCannotApplyAreSkippedAndTheDialogWaitsForAnotherChoice()
        {
            // Each reward here meets a state it cannot change: 3 damage on a 3-health ranger, a
            // heal on full health, 5 awakening taken off an empty gauge, 2 cognition points taken
            // from none. The data reward still applies. The choice has no end or dialog change.
            DungeonEvent trap = scene.NewDialogEvent("Trap", Choice("Gamble",
                Overridden(new DungeonEventDialogActionRewardData(), "overrideData", "overridedData", 10),
                Overridden(new DungeonEventDialogActionRewardDamage(), "overrideDamage", "overridedDamage", 3),
                Overridden(new DungeonEventDialogActionRewardHeal(), "overrideHeal", "overridedHeal", 2),
                Overridden(new DungeonEventDialogActionRewardReduceAwakening(), "overrideAwakening", "overridedAwakening", 5),
                new DungeonEventDialogActionRewardCognitionPoint(2, TaskEventActionReward.TYPE.SUBSTRACT)),
                Choice("Leave", new DungeonEventDialogActionEnd()));
            // Health is set equal to the damage so the damage would be lethal.
            INodeDungeonEvent node = EnterWith(trap, health: 3);
            INodeDestroyable ranger = (INodeDestroyable) DungeonManager.GetAllMechanicusPlayable().Single();

            scene.Trigger(node);
            scene.Choose(node, 0);

            scene.AssertNoFaults();
            Assert.Equal(10, scene.Squad.data.resourceData);
            // The damage never kills and the heal finds nobody hurt.
            Assert.Equal(3, ranger.GetLife().Get(Mechanicus.Data.Entities.EntityLife.TYPE.HEALTH));
            // Reducing 0 awakening by 5 leaves 0.
            Assert.Equal(0, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
            // Subtracting 2 cognition points from 0 leaves 0.
            Assert.Equal(0, scene.Squad.data.tacticalPoint);
            // Without an end action the event stays open on the same dialog, with the event input
            // context still active.
            Assert.False(node.IsEnded);
            Assert.Same(node, DungeonManager.dungeonEvent);
            Assert.Contains(InputManager.GetContext<InputContextExploEvent>(), InputManager.GetAllContexts());

            // Choice 1 is the Leave choice, whose only action ends the event.
            scene.Choose(node, 1);
            Assert.True(node.IsEnded);
            Assert.IsType<TaskExploIdle>(CurrentTask());
        }

        [Fact]
        public void CancellingLeavesTheEventOpenToBeTriggeredAgainFromItsFirstDialog()
        {
            // START leads to dialog B, whose only choice cancels.
            DungeonEvent shrine = scene.NewDialogEvent("Shrine", Choice("Look closer", new DungeonEventDialogActionChangeDialog { id = DungeonEventDialog.ID.B }));
            shrine.dialogs.Add(NewDialog(DungeonEventDialog.ID.B, Choice("Step back", new DungeonEventDialogActionCancel())));
            INodeDungeonEvent node = EnterWith(shrine);
            scene.Trigger(node);
            scene.Choose(node, 0);
            Assert.Equal(DungeonEventDialog.ID.B, node.EventDialog.id);

            scene.Choose(node, 0);

            scene.AssertNoFaults();
            Assert.False(node.IsEnded);
            // Cancel drops the current dialog without ending the event.
            Assert.Null(node.EventDialog);
            Assert.Null(DungeonManager.dungeonEvent);
            Assert.IsType<TaskExploIdle>(CurrentTask());

            // Triggering again restarts at START, not at B where the cancel happened.
            scene.Trigger(node);
            Assert.Equal(DungeonEventDialog.ID.START, node.EventDialog.id);
            Assert.Same(node, DungeonManager.dungeonEvent);
        }
    }
}
