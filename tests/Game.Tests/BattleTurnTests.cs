/*
 * Runs whole battles through the battle builder. Units are added to the squad and the room, Launch
 * loads the room and starts deployment, Deploy places squad units, and StartBattle begins the
 * turns. Each test then acts through clicks, turn ends and delays, and lets the engine play the
 * enemy turns. It checks the turn order, the cognition pool, the battle state and the mission
 * statistics. Every techpriest comes from AddTechpriest with 12 health and initiative 4, and
 * Dispose prints the battle's distinct errors before tearing it down.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Mechanicus;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>
    /// A battle from its launch in the room to its end: deployment, the turn order, ending and
    /// delaying a turn, the end of a full turn and its cognition collection, victory and defeat, and
    /// what the statistics of the mission count.
    /// </summary>
    public class BattleTurnTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;
        /// <summary>
        /// Set by AddTechpriest, so a test must call that before deploying the techpriest or
        /// reading its data.
        /// </summary>
        TechpriestDataBase techpriest;

        public BattleTurnTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
        }

        /// <summary>The squad's techpriest, with its skills.</summary>
        void AddTechpriest(params Skill[] skills)
        {
            AddTechpriest(data => { }, skills);
        }

        void AddTechpriest(System.Action<TechpriestDataBase> setup, params Skill[] skills)
        {
            techpriest = BattleBuilder.Techpriest("Tp", health: 12, initiative: 4, skills: skills);
            // The setup callback edits the data before AddSquad, so its changes are already in
            // place when the squad receives the techpriest.
            setup(techpriest);
            battle.AddSquad<NodeTechpriest, TechpriestDataBase>(techpriest);
        }

        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        [Fact]
        public void LaunchLoadsTheRoomAndDeploymentPlacesThePaidUnitsInTheSpawnArea()
        {
            AddTechpriest();
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3));
            // The deployment cost of this one unit. With cognition 3 at launch, placing the
            // vanguard leaves 1.
            vanguard.cognitionPointCostDeployment = 2;
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);

            battle.Launch(cognition: 3);

            Assert.True(SceneManager.GetSceneByName(BattleBuilder.RoomScene).isLoaded);
            Assert.Same(battle.Room, BattleManager.room);
            Assert.Equal(BattleManager.STATE.IN_PROGRESS, BattleManager.battleData.state);
            Assert.IsType<TaskBattleDeployMechanicusEntities>(CurrentTask());

            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 5, 5);
            // (5, 5) lies outside the spawn area, so the first drop leaves the vanguard off that
            // cell. The second drop, at (1, 0), places it.
            Assert.NotEqual(BattleBuilder.Cell(5, 5), BattleBuilder.Unit(vanguard).Position);
            battle.Deploy(vanguard, 1, 0);
            battle.StartBattle();

            Assert.Equal(BattleBuilder.Cell(0, 0), BattleBuilder.Unit(techpriest).Position);
            Assert.Equal(BattleBuilder.Cell(1, 0), BattleBuilder.Unit(vanguard).Position);
            Assert.Same(battle.GridNode(1, 0), BattleBuilder.Unit(vanguard).GridNode);
            // 3 minus the vanguard's cost of 2 leaves 1, so deploying the techpriest cost nothing
            // here.
            Assert.Equal(1, DungeonManager.GetMechanicus().data.tacticalPoint);
            // Only controllable turn entries are compared: the vanguard, then the warrior, then
            // the techpriest.
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(warrior), BattleBuilder.Unit(techpriest) },
                battle.Turns.GetTurnEntities().OfType<TurnEntityControllable>().Select(turn => turn.NodeControllable));
        }
    
        // A unit dropped on a cell of the area where its squares do not all fit stays off the map and costs nothing.
        [Fact]
        public void AUnitDroppedWhereItDoesNotFitIsNotDeployed()
        {
            AddTechpriest();
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3));
            vanguard.cognitionPointCostDeployment = 2;
            // With a size of 2, the vanguard dropped at (1, 1) does not fit.
            vanguard.prefabEntity.GetComponent<Node>().size = 2;
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch(cognition: 3);

            battle.Deploy(vanguard, 1, 1);
            Assert.NotEqual(BattleBuilder.Cell(1, 1), BattleBuilder.Unit(vanguard).Position);
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();

            // The failed drop paid nothing, so the pool still holds the 3 it had at launch.
            Assert.Equal(3, DungeonManager.GetMechanicus().data.tacticalPoint);
        }

        [Fact]
        public void TurnsFollowInitiativeAndEndOrDelayPassToTheNextUntilTheFullTurnEnds()
        {
            AddTechpriest();
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3));
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            NecronDataBase immortal = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Immortal", 8, 5, 3), 6, 5);
            // The immortal has the same data as the warrior, so only its type separates the two in
            // the order.
            immortal.necronType = EntityDataBase.TYPE.NECRON_IMMORTAL;
            // Equal initiatives: the order config puts the immortals first.
            NecronUnitOrderConfig order = BattleBuilder.Asset<NecronUnitOrderConfig>("UnitOrder");
            order.first = new List<EntityDataBase.TYPE> { EntityDataBase.TYPE.NECRON_IMMORTAL };
            order.last = new List<EntityDataBase.TYPE>();
            battle.Library<DungeonLibrary>(library => library.unitOrder = order);

            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 1, 0);
            // nbTurn is 2 and decreases with FULL_TURN, so the count drops only when a full turn
            // closes and not when the techpriest's own turn ends.
            BuffDodge buff = new BuffDodge { nbTurn = 2, decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.FULL_TURN };
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) BattleBuilder.Unit(techpriest), buff));
            battle.StartBattle();

            INodeControllable tp = BattleBuilder.Unit(techpriest);
            // The vanguard plays first, then the immortal ahead of the warrior through the order
            // config, and the techpriest, with initiative 4, last.
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp }, Order());
            Assert.Equal(1, battle.Turns.GetTurnNumber());
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.IsType<TaskINodeControllableControlMe>(CurrentTask());

            // The vanguard waits for the end of the turn; the enemies play and end their turns.
            battle.DelayTurn();
            Assert.Same(tp, battle.Current);
            Assert.Equal(new[] { BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp, BattleBuilder.Unit(vanguard) }, Order());
            Assert.True(battle.Turns.GetCurrentTurnEntity() is TurnEntityControllable && !battle.Turns.GetCurrentTurnEntity().IsDelayed);

            battle.EndTurn();
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.True(battle.Turns.GetCurrentTurnEntity().IsDelayed);
            // Still 2 after the techpriest's own turn has ended, because the buff counts full
            // turns.
            Assert.Equal(2, ((INodeBuffable) tp).GetBuffs().Gets<BuffDodge>().Single().nbTurn);

            // The last unit ends its turn: the full turn closes, buffs tick, the next one begins.
            battle.EndTurn();
            // The vanguard ending its delayed turn closes full turn 1. The dodge count drops from
            // 2 to 1, the delay is cleared and the order returns to initiative order.
            Assert.Equal(2, battle.Turns.GetTurnNumber());
            Assert.Equal(1, ((INodeBuffable) tp).GetBuffs().Gets<BuffDodge>().Single().nbTurn);
            Assert.Same(BattleBuilder.Unit(vanguard), battle.Current);
            Assert.False(battle.Turns.GetCurrentTurnEntity().IsDelayed);
            Assert.Equal(new[] { BattleBuilder.Unit(vanguard), BattleBuilder.Unit(immortal), BattleBuilder.Unit(warrior), tp }, Order());
        }

        [Fact]
        public void KillingTheLastEnemyWinsAndLeavesTheBattleForTheExploration()
        {
            Skill blast = BattleBuilder.AttackSkill("Blast", 3f, 20, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            AddTechpriest(blast);
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            battle.ClickSkill(tp, blast);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            // Until returns false if the exploration start task never comes, which fails the
            // assert instead of hanging the test.
            Assert.True(BattleBuilder.Until(() => CurrentTask() is TaskExploStartFromBattle));

            Assert.Equal(Objective.STATE.SUCCESS, battle.Objective.GetState());
            Assert.Equal(BattleManager.STATE.VICTORY, BattleManager.battleData.state);
            Assert.False(BattleManager.InBattle());
            Assert.False(SceneManager.GetSceneByName(BattleBuilder.RoomScene).isLoaded);
            Assert.Equal(BattleBuilder.ExplorationScene, tp.Get().gameObject.scene.name);
            Assert.False(SearchINodeControllableConstraints.Active(tp));
            // The battle's save data is cleared once the battle is left.
            Assert.Null(SaveManager.Get().dataBattle);
        }

        [Fact]
        public void LosingTheLastTechpriestIsADefeat()
        {
            AddTechpriest();
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            // The burn deals 20 a turn with a zero chance to stop, against the techpriest's 12
            // health, so its first tick is enough.
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) tp, new BuffBurn { damagePerTurn = 20, stopPercentChance = 0f, nbTurn = -1 }));
            battle.StartBattle();

            // The burn of the end of its turn knocks the techpriest out: nobody is left to lead.
            battle.EndTurn();
            // Either exploration task ends the wait, so the assertions that follow, not the wait,
            // decide whether the outcome was a defeat.
            Assert.True(BattleBuilder.Until(() => CurrentTask() is TaskExploStartFromBattle || CurrentTask() is TaskExploDefeat));

            Assert.True(((INodeDestroyable) tp).GetLife().IsDead());
            Assert.Equal(BattleManager.STATE.DEFEAT, BattleManager.battleData.state);
            Assert.False(BattleManager.InBattle());
            Assert.False(SceneManager.GetSceneByName(BattleBuilder.RoomScene).isLoaded);
        }

        [Fact]
        public void EachFullTurnTheTechpriestsCollectTheCognitionOfTheSourcesInTheirNoosphere()
        {
            AddTechpriest(data =>
            {
                // With a noosphere radius of 3, the archive at (5, 2) counts as a source and the
                // one at (5, 7) does not.
                data.noosphereRadius = 3f;
                data.cognitionPointCollect = 2f;
            });
            NodeTacticalPointNecronArchive near = battle.AddArchive(5, 2, 1);
            NodeTacticalPointNecronArchive far = battle.AddArchive(5, 7, 7);
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();

            // After StartBattle the pool holds 2, the near archive 3 and the far archive 5.
            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(3, near.GetTacticalPoint());
            Assert.Equal(5, far.GetTacticalPoint());

            battle.EndTurn();
            // Ending the only unit's turn closes the full turn, and the techpriest collects 2. The
            // pool goes from 2 to 4 and the near archive from 3 to 1.
            Assert.Equal(4, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(1, near.GetTacticalPoint());
        }

        [Fact]
        public void TheMissionCountsTheTurnsAndAttacksOfThePlayersSideAndATechpriestItsDodges()
        {
            Skill shot = BattleBuilder.AttackSkill("Shot", 5f, 1, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                BattleBuilder.Tags(SkillBehaviourTag.TAG.BASE_ATTACK));
            AddTechpriest(data => data.dodgeRate = 100f, shot);
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 6, 3, 2, shot));
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 20, 1, 3, 0, shot), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 1, 0);
            battle.Deploy(vanguard, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            INodeControllable skitarii = BattleBuilder.Unit(vanguard);
            INodeControllable enemy = BattleBuilder.Unit(warrior);
            // The warrior's mind shoots the closest enemy, then ends its turn.
            SharedListTargetAction targets = new SharedListTargetAction { Name = "Targets" };
            SharedTargetAction selected = new SharedTargetAction { Name = "Selected" };
            BehaviorDesigner.Runtime.Tasks.Sequence mind = new BehaviorDesigner.Runtime.Tasks.Sequence();
            mind.AddChild(new GetTargetsInRangeSkill { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetActions = targets });
            mind.AddChild(new SelectClosestTarget { sharedTargetActions = targets, sharedTargetActionSelected = selected });
            mind.AddChild(new ActionSkillAttack { skillTag = SkillBehaviourTag.TAG.BASE_ATTACK, sharedTargetAction = selected });
            mind.AddChild(new ActionINodeControllableEndTurn());
            ((Component) enemy.Get()).GetComponent<BehaviorTree>().RootTask = mind;

            // One attack a unit each turn: the vanguard and the techpriest shoot, then the warrior shoots back at the
            // closest, the techpriest, which dodges; in the second turn the techpriest shoots again.
            Shoot(skitarii, shot);
            battle.EndTurn();
            Shoot(tp, shot);
            battle.EndTurn();
            Assert.True(BattleBuilder.Until(() => battle.Current == enemy));
            // Lets the warrior's tree run through its steps before its strike is played out.
            EngineLoop.Run(30);
            BattleBuilder.PlayStrike(enemy);
            Assert.True(BattleBuilder.Until(() => battle.Current == skitarii));
            battle.EndTurn();
            Shoot(tp, shot);

            StatsContainer stats = DungeonManager.GetMechanicus().data.statistics;
            // Two turns are played and three attacks counted, all of them physical: the vanguard's
            // and the techpriest's in turn 1 and the techpriest's in turn 2. The warrior's shot is
            // not counted.
            Assert.Equal(2, stats.playedTurns);
            Assert.Equal(3, stats.attacks);
            Assert.Equal(3, stats.attacksDone[DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL]);
            // The techpriest is still at its 12 health: with a dodge rate of 100 the warrior's
            // shot missed, and the miss is counted once as a dodge.
            Assert.Equal(12, ((INodeDestroyable) tp).GetLife().Get(EntityLife.TYPE.HEALTH));
            Assert.Equal(1, ((NodeTechpriest) tp).data.statistics.statDodgeAttack);
        }

        void Shoot(INodeControllable unit, Skill skill)
        {
            // Picks the skill, targets cell (2, 2), where the tests place the warrior, and plays
            // the strike out.
            battle.ClickSkill(unit, skill);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(unit);
        }

        IEnumerable<INodeControllable> Order()
        {
            // Keeps only controllable entries, so the end-of-turn entry and any other entries
            // without a unit drop out.
            return battle.Turns.GetTurnEntities().OfType<TurnEntityControllable>().Select(turn => turn.NodeControllable);
        }
    }
}
