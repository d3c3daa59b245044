using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using Mechanicus.Dungeon.Helpers;
using Pathfinding;
using UnityEngine;
using ZenveVik.Engine3D;
using Xunit;
using Xunit.Abstractions;
using ZenveVik.Utils;

namespace Game.Tests
{
    /// <summary>
    /// The xeno-tech skill on the room's interactive objects, and the servoskulls of the techpriests.
    /// </summary>
    public class ServoskullAndXenoTechTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;

        public ServoskullAndXenoTechTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
        }

        /// <summary>
        /// This hides the base Dispose. Errors the builder collected are printed once each, before
        /// the builder and then the engine are torn down.
        /// </summary>
        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        /// <summary>A necron sarcophagus of the room guarding its lord, on the cell.</summary>
        NodeSarcophagus AddSarcophagus(int x, int z)
        {
            GameObject go = new GameObject("Sarcophagus");
            go.AddComponent<Node>();
            go.AddComponent<UniqueId>();
            NodeSarcophagus sarcophagus = go.AddComponent<NodeSarcophagus>();
            battle.AddToRoom(go, BattleBuilder.Cell(x, z));
            return sarcophagus;
        }

        /// <summary>
        /// A servoskull of the room as its prefab holds it: the flying node with its model and the
        /// data of its entity.
        /// </summary>
        NodeServoskull AddServoskull(int x, int z)
        {
            GameObject go = new GameObject("Servoskull");
            go.AddComponent<Node>();
            go.AddComponent<UniqueId>();
            go.AddComponent<NodeRenderer3D>();
            NodeServoskull servoskull = go.AddComponent<NodeServoskull>();
            ServoskullDataBase refData = BattleBuilder.Asset<ServoskullDataBase>("Servoskull");
            refData.movementSpeed = 3f;
            Servoskull entity = new Servoskull();
            ((IEntity) entity).RefData = refData;
            go.AddComponent<ServoskullDataMb>().entity = entity;
            battle.AddToRoom(go, BattleBuilder.Cell(x, z));
            return servoskull;
        }

        /// <summary>The flying grid of the room, over the same cells as the walking one.</summary>
        void AddFlyingGrid()
        {
            // Graph index 1 matches this graph's place in the array below, second after the
            // walking graph.
            GridGraph graph = new GridGraph { graphIndex = 1, width = BattleBuilder.Width, depth = BattleBuilder.Depth };
            battle.Astar.data.graphs = new NavGraph[] { battle.Astar.data.graphs[0], graph };
            graph.name = GridManager.GRID.Grid_Flying.ToString();
            // The center is half the size on each axis, e.g. a width of 8 puts it at x = 4. This
            // lays the grid over the same cells as the walking one.
            graph.center = new Vector3(BattleBuilder.Width * 0.5f, 0f, BattleBuilder.Depth * 0.5f);
            // Scan comes last, so the nodes are built from the size and center set above.
            graph.Scan();
        }

        [Fact]
        public void ServoskullSentToAnArchiveCollectsACognitionPointThenFliesBackToItsOwner()
        {
            Skill attach = BattleBuilder.SkillAsset("ServoskullAttach", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(new TaskSkillServoskullAttachPrepare(), new TaskSkillServoskullAttachExecute()));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, skills: attach));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            // The archive starts with 3 points at cell (4, 1), the cell clicked below. Collecting
            // 1 leaves the 2 asserted.
            NodeTacticalPointNecronArchive archive = battle.AddArchive(3, 4, 1);
            NodeServoskull servoskull = AddServoskull(1, 0);
            AddFlyingGrid();
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            NodeTechpriest tp = (NodeTechpriest) BattleBuilder.Unit(techpriest);
            // Its owner, as the saved data of the servoskull restores it.
            servoskull.data.Owner = tp;

            battle.ClickSkill(tp, attach);
            battle.HoverCell(4, 1);
            BattleBuilder.Settle();
            battle.ClickCell(4, 1);
            BattleBuilder.Settle();

            // The point collected from the archive goes to the squad's cognition, which started at
            // 0.
            Assert.Equal(1, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(2, archive.GetTacticalPoint());
            // After collecting, the servoskull follows its owner again.
            Assert.Same(tp.Get(), servoskull.data.Follow);
            // Sending the servoskull counts as one use of the skill this turn.
            Assert.Equal(1, tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == attach).GetData().nbUseInTurn);
        }

        [Fact]
        public void OwnerUnderARepairBuffSendsItsServoskullToAnAllyTechpriestWhereItStays()
        {
            Skill attach = BattleBuilder.SkillAsset("ServoskullAttach", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(new TaskSkillServoskullAttachPrepare(), new TaskSkillServoskullAttachExecute()));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, skills: attach));
            TechpriestDataBase ally = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Ally", initiative: 2));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            NodeServoskull servoskull = AddServoskull(1, 0);
            AddFlyingGrid();
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(ally, 1, 1);
            battle.StartBattle();
            NodeTechpriest tp = (NodeTechpriest) BattleBuilder.Unit(techpriest);
            servoskull.data.Owner = tp;
            // Allies are targets only of an owner whose servoskull repairs or boosts them.
            ((INodeBuffable) tp).GetBuffs().Add(new BuffServoskullRepair());

            battle.ClickSkill(tp, attach);
            battle.HoverCell(1, 1);
            BattleBuilder.Settle();
            battle.ClickCell(1, 1);
            BattleBuilder.Settle();

            // Only foes and archives send it back: it stays with the ally, following it.
            Assert.Same(BattleBuilder.Unit(ally).Get(), servoskull.data.Follow);
            Assert.Same(tp, servoskull.data.Owner);
            // Nothing was collected from the ally, so cognition stays at 0.
            Assert.Equal(0, DungeonManager.GetMechanicus().data.tacticalPoint);
        }

        [Fact]
        public void XenoTechUsedOnASarcophagusStopsItGuardingItsLord()
        {
            Skill xenoTech = BattleBuilder.SkillAsset("XenoTech", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(null, new TaskSkillXenoTechExecute()));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, skills: xenoTech));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            NodeSarcophagus sarcophagus = AddSarcophagus(3, 3);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            // Before the skill runs, the sarcophagus counts among the active interactives that can
            // execute.
            Assert.Contains(sarcophagus, SearchINodeInteractiveFactory.GetAllActiveCanExecute());

            // No prepare of the game builds it: it is run as a prepare would hand it its target.
            ISkill skill = tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == xenoTech);
            Assert.True(BattleBuilder.Run(new TaskSkillXenoTechExecute((INodeSkillable) tp, skill, sarcophagus)));

            Assert.False(sarcophagus.IsActive());
            // Once deactivated, it drops out of the interactives the search returns.
            Assert.DoesNotContain(sarcophagus, SearchINodeInteractiveFactory.GetAllActiveCanExecute());
            // Running the execute task directly still counts one use this turn.
            Assert.Equal(1, skill.GetData().nbUseInTurn);
        }
    }
}
