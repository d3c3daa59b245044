using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A battle from the launch in its room to the turns of the units: deployment, the turn order,
    /// ending and delaying a turn, the end of a full turn.
    /// </summary>
    public class BattleTurnTests : EngineTest, System.IDisposable
    {
        readonly BattleBuilder battle;
        readonly TechpriestDataBase techpriest = BattleBuilder.Techpriest("Tp", health: 12, initiative: 4);

        readonly Xunit.Abstractions.ITestOutputHelper output;

        public BattleTurnTests(Xunit.Abstractions.ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
            battle.AddSquad<NodeTechpriest, TechpriestDataBase>(techpriest);
        }

        public new void Dispose()
        {
            foreach (string e in battle.Errors.Distinct()) output.WriteLine("ERR " + string.Join("\n", e.Split('\n').Take(6)));
            output.WriteLine("task " + BlackboxManager.GetCurrentTask());
            battle.Dispose();
            base.Dispose();
        }

        [Fact]
        public void LaunchLoadsTheRoomAndDeploymentPlacesThePaidUnitsInTheSpawnArea()
        {
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3));
            vanguard.cognitionPointCostDeployment = 2;
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);

            battle.Launch(cognition: 3);

            Assert.True(SceneManager.GetSceneByName(BattleBuilder.RoomScene).isLoaded);
            Assert.Same(battle.Room, BattleManager.room);
            Assert.Equal(BattleManager.STATE.IN_PROGRESS, BattleManager.battleData.state);
            Assert.IsType<TaskBattleDeployMechanicusEntities>(BlackboxManager.GetCurrentTask());

            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 5, 5);
            Assert.NotEqual(BattleBuilder.Cell(5, 5), BattleBuilder.Unit(vanguard).Position);
            battle.Deploy(vanguard, 1, 0);
            battle.StartBattle();

            Assert.Equal(BattleBuilder.Cell(0, 0), BattleBuilder.Unit(techpriest).Position);
            Assert.Equal(BattleBuilder.Cell(1, 0), BattleBuilder.Unit(vanguard).Position);
            Assert.Same(battle.GridNode(1, 0), BattleBuilder.Unit(vanguard).GridNode);
            Assert.Equal(1, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(warrior), BattleBuilder.Unit(techpriest) },
                battle.Turns.GetTurnEntities<TurnEntityControllable>().Select(turn => turn.NodeControllable));
        }
    
        [Fact]
        public void TurnsFollowInitiativeAndEndOrDelayPassToTheNextUntilTheFullTurnEnds()
        {
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3));
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            NecronDataBase immortal = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Immortal", 8, 5, 3), 6, 5);
            immortal.necronType = EntityDataBase.TYPE.NECRON_IMMORTAL;
            // Equal initiatives: the order config puts the immortals first.
            NecronUnitOrderConfig order = BattleBuilder.Asset<NecronUnitOrderConfig>("UnitOrder");
            order.first = new List<EntityDataBase.TYPE> { EntityDataBase.TYPE.NECRON_IMMORTAL };
            order.last = new List<EntityDataBase.TYPE>();
            battle.Library<DungeonLibrary>(library => library.unitOrder = order);

            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 1, 0);
            BuffDodge buff = new BuffDodge { nbTurn = 2, decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.FULL_TURN };
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) BattleBuilder.Unit(techpriest), buff));
            battle.StartBattle();

            INodeControllable tp = BattleBuilder.Unit(techpriest);
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp }, Order());
            Assert.Equal(1, battle.Turns.GetTurnNumber());
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.IsType<TaskINodeControllableControlMe>(BlackboxManager.GetCurrentTask());

            // The vanguard waits for the end of the turn; the enemies play and end their turns.
            battle.DelayTurn();
            Assert.Same(tp, battle.Current);
            Assert.Equal(new[] { BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp, BattleBuilder.Unit(vanguard) }, Order());
            Assert.True(battle.Turns.GetCurrentTurnEntity() is TurnEntityControllable && !battle.Turns.GetCurrentTurnEntity().IsDelayed);

            battle.EndTurn();
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.True(battle.Turns.GetCurrentTurnEntity().IsDelayed);
            Assert.Equal(2, ((INodeBuffable) tp).GetBuffs().Gets<BuffDodge>().Single().nbTurn);

            // The last unit ends its turn: the full turn closes, buffs tick, the next one begins.
            battle.EndTurn();
            Assert.Equal(2, battle.Turns.GetTurnNumber());
            Assert.Equal(1, ((INodeBuffable) tp).GetBuffs().Gets<BuffDodge>().Single().nbTurn);
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.False(battle.Turns.GetCurrentTurnEntity().IsDelayed);
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp }, Order());
        }

        IEnumerable<INodeControllable> Order()
        {
            return battle.Turns.GetTurnEntities<TurnEntityControllable>().Select(turn => turn.NodeControllable);
        }
    }
}
