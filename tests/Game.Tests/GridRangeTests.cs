/*
 * Builds a 7 x 7 pathfinding grid inside a battle scene, places Mechanicus and Necron units on its
 * cells, and checks what the target searches return. The checks cover the cells, the reachable
 * units and the unreachable units for ring-shaped skill ranges. Each test's constructor clears
 * Search, marks the two sides hostile and scans the graph before fetching the grid that Place
 * reads nodes from. The expected results follow from straight-line distances between cell centres.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Pathfinding;
using UnityEngine;
using Xunit;
using ZenveVik.Utils;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Game.Tests
{
    /// <summary>
    /// The cells and the units a skill reaches from where its unit stands on the battle grid.
    /// </summary>
    public class GridRangeTests : EngineTest
    {
        readonly Player mechanicus = DungeonUnits.Side(Faction.TYPE.MECHANICUS, "Mechanicus");
        readonly Player necrons = DungeonUnits.Side(Faction.TYPE.NECRON, "Necrons");
        readonly GridRoom grid;

        /// <summary>
        /// The battle scene: a 7 x 7 grid of cells one unit apart, cell (x, z) centred on (x, 0, z).
        /// </summary>
        public GridRangeTests()
        {
            Search.Clear();
            DungeonUnits.Hostile(mechanicus, necrons);

            GameObject battle = new GameObject("Battle");
            // The object stays inactive while the graph and the manager fields are assigned, so
            // the components find them in place on activation.
            battle.SetActive(false);
            AstarPath astar = battle.AddComponent<AstarPath>();
            // With 7 cells each way and the centre at (3, 0, 3), cell coordinates run from 0 to 6
            // on both axes.
            GridGraph graph = new GridGraph { width = 7, depth = 7 };
            astar.data.graphs = new NavGraph[] { graph };
            // Named with the same enum value that is later passed to GetGrid.
            graph.name = GridManager.GRID.Grid_1x1.ToString();
            graph.center = new Vector3(3, 0, 3);
            // Set assigns the named field and returns the component, so the battle manager can be
            // wired to this same grid manager.
            GridManager gridManager = battle.AddComponent<GridManager>().Set("astarPath", astar);
            battle.AddComponent<BattleManager>().Set("gridManager", gridManager);
            battle.SetActive(true);
            // Scanning after activation builds the nodes before the grid and its cells are read.
            gridManager.Scan();
            grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
        }

        T Place<T>(T unit, int x, int z) where T : INode
        {
            // The node comes from the cell's world position, so x and z map straight onto grid
            // cells.
            unit.GridNode = grid.GetNode(new Vector3(x, 0, z));
            return unit;
        }

        NodeServitor Servitor(int x, int z)
        {
            return Place(DungeonUnits.Servitor(DungeonUnits.UnitData<ServitorDataBase>("Units/Servitor", 10, 0, 0), mechanicus, Vector3.zero), x, z);
        }

        NodeNecronWarrior Warrior(int x, int z, int size = 1)
        {
            // size is passed through to the factory; the big unit below uses 2 for a unit covering
            // 2 x 2 cells.
            return Place(DungeonUnits.NecronWarrior(DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 10, 0, 0), necrons, Vector3.zero, size), x, z);
        }

        /// <summary>A skill's target info reaching from min to max squares, hostile units only.</summary>
        static SkillBehaviourTargetInfo Reach(float min, float max, params Faction.RELATION_TYPE[] relations)
        {
            // min and max become the inner and outer radius, in squares, of a circular area range.
            return BattleBuilder.TargetInfo(new AreaRangeCircle().SetRange(new ValueRangeFloat(min, max)), null, relations).Set("fovLevel", 5);
        }

        static (int x, int z) Cell(GridNode node)
        {
            return (Mathf.RoundToInt(node.Position.x), Mathf.RoundToInt(node.Position.z));
        }

        [Fact]
        public void ASkillReachesTheCellsOfItsRingAndTheEnemiesStandingInIt()
        {
            NodeServitor source = Servitor(3, 3);
            NodeServitor ally = Servitor(3, 5);
            NodeNecronWarrior near = Warrior(5, 3);
            NodeNecronWarrior edge = Warrior(3, 6);
            NodeNecronWarrior far = Warrior(0, 1);
            // A 2 x 2 unit whose anchor cell is out of reach but whose cell (5, 1) is in it.
            NodeNecronWarrior big = Warrior(5, 0, 2);

            TargetDestroyableSearch search = new TargetDestroyableSearch(source, Reach(2, 3, Faction.RELATION_TYPE.HOSTILE));
            search.SearchTarget(true);

            // Cells 2 to 3 squares away: 4 at 2, 8 at about 2.2, 4 at 2.8 and 4 at 3.
            Assert.Equal(20, search.GetNodes().Count);
            // (5, 5) is about 2.8 from (3, 3), inside the ring; (4, 3) at 1 is under the minimum,
            // and so is the source cell at 0.
            Assert.Contains((5, 5), search.GetNodes().Select(Cell));
            Assert.DoesNotContain((4, 3), search.GetNodes().Select(Cell));
            Assert.DoesNotContain((3, 3), search.GetNodes().Select(Cell));
            // far at (0, 1) is about 3.6 away, beyond 3, so it is listed as unavailable. The ally
            // at distance 2 is not listed because only hostile units are searched.
            Assert.Equal(Set(near, edge, big), Set(search.GetTargets().Select(t => t.GetTarget()).ToArray()));
            Assert.Equal(Set(far), Set(search.GetUnavailableTargets().Select(t => t.Target).ToArray()));
        }

        static HashSet<INodeDestroyable> Set(params INodeDestroyable[] nodes)
        {
            return new HashSet<INodeDestroyable>(nodes);
        }

        [Fact]
        public void TheRangeBonusOfTheUnitWidensTheReachOfItsSkills()
        {
            NodeServitor source = Servitor(3, 3);
            NodeNecronWarrior far = Warrior(0, 1);
            ISkill shot = new SkillInstance(Shot(Reach(2, 3, Faction.RELATION_TYPE.HOSTILE)));
            shot.Initialize(null, source);
            // The search reads the info served by the initialized skill, so a modifier on the unit
            // can widen it.
            SkillBehaviourTargetInfo reach = shot.Get<SkillBehaviourTarget>().GetDefaultInfo();

            TargetDestroyableSearch search = new TargetDestroyableSearch(source, reach);
            search.SearchTarget();
            Assert.Empty(search.GetTargets());

            // A range modifier of 1 lifts the maximum from 3 to 4 (checked below), which brings
            // far, about 3.6 away, into reach.
            BuffGeneric scope = new BuffGeneric { nbTurn = -1 };
            scope.AddModifier(new AttributeRange().Set("value", 1f));
            DungeonUnits.Run(new TaskINodeBuffableAdd(source, scope));
            search.SearchTarget();
            Assert.Equal(Set(far), Set(search.GetTargets().Select(t => t.GetTarget()).ToArray()));
            Assert.Equal(4f, reach.GetAreaRange().GetRange().Max);
        }

        static Skill Shot(SkillBehaviourTargetInfo reach)
        {
            Skill skill = ScriptableObject.CreateInstance<Skill>();
            // The skill holds one target behaviour carrying the given info.
            skill.Set("behaviours", new List<ISkillBehaviour> { new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo> { reach }) });
            return skill;
        }

        [Fact]
        public void AUnitHeldInMeleeCanOnlyPickTheEnemiesHoldingIt()
        {
            NodeServitor source = Servitor(3, 3);
            NodeNecronWarrior holding = Warrior(4, 4);
            NodeNecronWarrior other = Warrior(3, 5);
            // dead, at (2, 3), is adjacent too, but with zero health it is returned by neither
            // search.
            NodeNecronWarrior dead = Warrior(2, 3);
            ((INodeDestroyable) dead).GetLife().Set(EntityLife.TYPE.HEALTH, 0);

            TargetDestroyableSearch search = new TargetDestroyableSearch(source, Reach(0, 3, Faction.RELATION_TYPE.HOSTILE));
            search.SearchTarget();
            // holding, at (4, 4), is diagonally adjacent and is the only target, although other,
            // two squares away, is inside the 0 to 3 range.
            Assert.Equal(Set(holding), Set(search.GetTargets().Select(t => t.GetTarget()).ToArray()));

            // Once melee aggro is disabled, every live hostile unit in range is a target again.
            search.SetDisableAggroMelee();
            search.SearchTarget();
            Assert.Equal(Set(holding, other), Set(search.GetTargets().Select(t => t.GetTarget()).ToArray()));
        }

        [Fact]
        public void ABuffSearchFindsTheUnitsOfTheSideItAcceptsAroundTheUnit()
        {
            NodeServitor source = Servitor(3, 3);
            NodeServitor close = Servitor(4, 4);
            NodeServitor away = Servitor(6, 6);
            NodeNecronWarrior enemy = Warrior(3, 4);

            TargetBuffableSearch search = new TargetBuffableSearch(source, Reach(0, 2, Faction.RELATION_TYPE.SAME));
            search.SearchTarget();

            // With SAME, the search returns the source itself and close, about 1.4 away. away, at
            // about 4.2, is out of range, and the Necron at (3, 4) belongs to the other side.
            Assert.Equal(new HashSet<INodeBuffable> { source, close }, new HashSet<INodeBuffable>(search.GetTargets().Select(t => t.GetTarget())));
        }
    }
}
