using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>
    /// Skills in battle as the player uses them: the walk, the common pipeline of a skill (prepare,
    /// execute, use), the attack and support families.
    /// </summary>
    public class SkillTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;
        readonly TechpriestDataBase techpriest;

        public SkillTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
            techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, movement: 3));
        }

        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        [Fact]
        public void MoveReachesTheCellsOfItsPointsAndWalksThePathSpendingTheDistance()
        {
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 2, 3));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 1, 0);
            battle.StartBattle();

            INodeControllable tp = BattleBuilder.Unit(techpriest);
            TaskINodeSkillableSkillMovePrepare move = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>();
            Assert.True(move.CanReach(battle.GridNode(2, 2)));
            Assert.True(move.CanReach(battle.GridNode(0, 3)));
            Assert.False(move.CanReach(battle.GridNode(3, 3)));
            Assert.False(move.CanReach(battle.GridNode(1, 0)));
            Assert.Equal(new[] { battle.GridNode(0, 0), battle.GridNode(1, 1), battle.GridNode(2, 2) }, move.GetPath(battle.GridNode(2, 2)).GetNodes());

            // A first click shows the way, the second walks it.
            battle.ClickCell(2, 2);
            battle.ClickCell(2, 2);
            BattleBuilder.Settle();

            Assert.Equal(BattleBuilder.Cell(2, 2), tp.Position);
            Assert.Same(battle.GridNode(2, 2), tp.GridNode);
            Assert.Equal(2f * Mathf.Sqrt(2f), tp.GetSkills().GetSkillMove().GetData().nbUse, 3);
            TaskINodeSkillableSkillMovePrepare next = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>();
            Assert.NotSame(move, next);
            Assert.False(next.CanReach(battle.GridNode(2, 3)));
        }
    }
}
