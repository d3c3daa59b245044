/*
 * Builds a battle room's interactive objects by hand and checks how the battle sets them up and
 * changes them. GroundTrap, Platform and TriggerAll assemble inactive game objects with their
 * nodes, unique ids and data components, and wire private fields through Set. The tests place
 * these objects in the room with AddToRoom before Launch. The constructor prepares a techpriest
 * squad and one warrior for each test. Dispose writes the battle's distinct errors to the test
 * output before tearing the battle down.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using ZenveVik.Utils;

namespace Game.Tests
{
    /// <summary>
    /// The objects of a battle room: ground traps armed by the awakening, and platforms that come
    /// up with the nodes they carry.
    /// </summary>
    public class BattleObjectTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        /// <summary>
        /// xUnit builds a new instance of the class for each fact, so every test gets its own
        /// battle, bracketed by the constructor and Dispose.
        /// </summary>
        readonly BattleBuilder battle;
        readonly TechpriestDataBase techpriest;

        public BattleObjectTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
            techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
        }

        public new void Dispose()
        {
            // Each distinct error is printed once. Printing them does not fail the test.
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// A ground trap as the level holds it: the trap node with its two looks, and its data
        /// object whose cubes cover the cells (x..x+1, z).
        /// </summary>
        static AreaTriggerGroundTrap GroundTrap(AWAKE_LEVEL level, out GameObject armedLook, out GameObject disarmedLook)
        {
            GameObject go = new GameObject("GroundTrap");
            // Unity delays Awake for components on an inactive game object, so every component and
            // wired field is in place before any of them runs.
            go.SetActive(false);
            go.AddComponent<Node>();
            go.AddComponent<UniqueId>();
            armedLook = new GameObject("Armed");
            armedLook.transform.SetParent(go.transform, false);
            disarmedLook = new GameObject("Disarmed");
            disarmedLook.transform.SetParent(go.transform, false);
            AreaTriggerGroundTrap trap = go.AddComponent<AreaTriggerGroundTrap>().Set("activeVisual", armedLook).Set("inactiveVisual", disarmedLook);

            GameObject bounds = new GameObject("Bounds");
            bounds.transform.SetParent(go.transform, false);
            GameObject cube = new GameObject("Cube");
            cube.transform.SetParent(bounds.transform, false);
            // The cube sits half a unit along x and is two units wide, so it spans -0.5 to 1.5
            // around the trap's origin. It therefore covers the trap's own cell and the next one
            // along x, which the second test checks as (3, 4) and (4, 4).
            cube.transform.localPosition = new Vector3(0.5f, 0f, 0f);
            cube.transform.localScale = new Vector3(2f, 1f, 1f);
            GameObject dataObject = new GameObject("Data");
            dataObject.transform.SetParent(go.transform, false);
            AreaTriggerGroundTrapDataMb data = dataObject.AddComponent<AreaTriggerGroundTrapDataMb>().Set("boundsContainer", bounds).Set("node", trap);
            // The awake level decides when the trap is armed. A LEVEL_0 trap ends up armed once
            // its platform is up, while a LEVEL_1 trap stays disarmed after launch.
            data.awakeLevel = level;
            data.isShown = true;
            return trap;
        }

        /// <summary>
        /// A platform waiting under the floor at the cell (its container carrying the nodes), to
        /// come up one unit higher.
        /// </summary>
        static EmergePlatform Platform(out Transform container)
        {
            GameObject go = new GameObject("EmergePlatform");
            go.SetActive(false);
            go.AddComponent<Node>();
            go.AddComponent<UniqueId>();
            // The first test parents the trap under this container and expects the trap at the
            // platform's cell once the platform has emerged.
            container = new GameObject("Nodes").transform;
            container.SetParent(go.transform, false);
            return go.AddComponent<EmergePlatform>().Set("nodeContainer", container);
        }

        /// <summary>An area on the cell that sets off the interactive objects when a unit steps in.</summary>
        static GameObject TriggerAll(params GameObject[] toTrigger)
        {
            GameObject go = new GameObject("AreaTriggerAll");
            go.SetActive(false);
            GameObject bounds = new GameObject("Bounds");
            bounds.transform.SetParent(go.transform, false);
            // A single unit cube at the area's origin, so the trigger covers only the cell it is
            // placed on.
            new GameObject("Cube").transform.SetParent(bounds.transform, false);
            AreaTriggerAllDataMb data = go.AddComponent<AreaTriggerAllDataMb>().Set("boundsContainer", bounds);
            // Each listed object is set off when a unit steps into the area; the first test lists
            // the platform here.
            data.nodeInteractivesToTrigger = new List<GameObject>(toTrigger);
            GameObject node = new GameObject("Trigger");
            node.transform.SetParent(go.transform, false);
            node.AddComponent<Node>();
            node.AddComponent<UniqueId>();
            node.AddComponent<AreaTriggerAll>();
            return go;
        }

        [Fact]
        public void SteppingOnItsTriggerRaisesThePlatformWithTheTrapItCarries()
        {
            EmergePlatform platform = Platform(out Transform container);
            platform.data.Position = BattleBuilder.Cell(5, 2);
            AreaTriggerGroundTrap trap = GroundTrap(AWAKE_LEVEL.LEVEL_0, out GameObject armed, out _);
            trap.transform.SetParent(container, false);
            // The platform starts two units below its cell, while its data position already names
            // the cell it rises to.
            battle.AddToRoom(platform.gameObject, BattleBuilder.Cell(5, 2) + Vector3.down * 2f);
            battle.AddToRoom(TriggerAll(platform.gameObject), BattleBuilder.Cell(2, 2));
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();

            // The same cell is clicked twice. The test then expects the techpriest standing there,
            // on the trigger.
            battle.ClickCell(2, 2);
            battle.ClickCell(2, 2);
            BattleBuilder.Settle();

            Assert.Equal(BattleBuilder.Cell(2, 2), BattleBuilder.Unit(techpriest).Position);
            Assert.True(platform.data.isEmerged);
            Assert.Equal(BattleBuilder.Cell(5, 2), platform.transform.position);
            Assert.Equal(BattleBuilder.Cell(5, 2), trap.Position);
            Assert.True(trap.IsActive());
            Assert.True(armed.activeSelf);
            // Up for good: a platform that came up is set off no more.
            Assert.False(Mechanicus.Dungeon.Helpers.SearchINodeInteractiveConstraints.CanExecute(platform));
        }

        [Fact]
        public void GroundTrapWaitingForTheAwakeningIsArmedAndDisarmedByItsAwakableTasks()
        {
            AreaTriggerGroundTrap trap = GroundTrap(AWAKE_LEVEL.LEVEL_1, out GameObject armed, out GameObject disarmed);
            battle.AddToRoom(trap.gameObject, BattleBuilder.Cell(3, 4));
            battle.Launch();

            // Set up with the room: its cells, disarmed until its level, listed as a trigger and an awakable.
            Assert.Equal(new[] { BattleBuilder.Cell(3, 4), BattleBuilder.Cell(4, 4) }, trap.GetGridNodeCoordinates().ToArray());
            Assert.False(trap.IsActive());
            Assert.True(disarmed.activeSelf);
            Assert.False(armed.activeSelf);
            Assert.Contains(trap, Search.IAreaTriggers.GetAll());
            Assert.Contains(trap, Search.INodeAwakables.GetAll());

            // Each awakable task runs directly, outside any awakening, to arm and then disarm the
            // trap. Both looks switch with the trap's state.
            BattleBuilder.Run(new TaskINodeAwakableActivate(trap));
            Assert.True(trap.IsActive());
            Assert.True(armed.activeSelf);
            Assert.False(disarmed.activeSelf);

            BattleBuilder.Run(new TaskINodeAwakableDeactivate(trap));
            Assert.False(trap.IsActive());
            Assert.True(disarmed.activeSelf);
        }
    }
}
