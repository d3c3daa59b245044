using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Level;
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
        TechpriestDataBase techpriest;

        public SkillTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
        }

        /// <summary>The squad's techpriest, first to play, with its skills.</summary>
        void AddTechpriest(params Skill[] skills)
        {
            techpriest = BattleBuilder.Techpriest("Tp", initiative: 9, movement: 3, skills: skills);
            techpriest.damage = 0;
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
        public void MoveReachesTheCellsOfItsPointsAndWalksThePathSpendingTheDistance()
        {
            AddTechpriest();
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
    
        [Fact]
        public void SkillPaysItsCostsAndHitsTheTargetAndRefusesAnotherUseOrATargetOutOfRange()
        {
            Skill shot = BattleBuilder.AttackSkill("Shot", 3f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourTacticalPointCost(1),
                new SkillBehaviourCooldown(2),
                new SkillBehaviourAttributable(new AttributeSkillLimitUseInTurn(1)));
            AddTechpriest(shot);
            NecronDataBase near = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Near", 8, 5, 3), 2, 2);
            NecronDataBase far = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Far", 8, 5, 3), 6, 6);
            battle.Launch(cognition: 3);
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            ISkill skill = tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == shot);

            battle.ClickSkill(tp, shot);
            Assert.IsType<TaskSkillAttackSingleTargetPrepare>(BlackboxManager.GetSubTask<TaskINodeSkillableSkillPrepare>());

            // Out of range: nothing happens but the error.
            battle.ClickCell(6, 6);
            BattleBuilder.Settle();
            Assert.Equal(8, Life(far));
            Assert.Equal(0, skill.GetData().nbUseInTurn);

            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);

            Assert.Equal(5, Life(near));
            Assert.Equal(8, Life(far));
            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(1, skill.GetData().nbUseInTurn);
            Assert.Equal(2, skill.GetCooldown());
            Assert.Equal(ActionErrorConfig.ERROR.LIMIT_USE_REACH, skill.GetInfo().CanExecute());

            // Used up this turn: the button refuses it.
            battle.ClickSkill(tp, shot);
            Assert.Null(BlackboxManager.GetSubTask<TaskSkillAttackSingleTargetPrepare>());
            Assert.IsType<TaskINodeControllableControlMe>(BlackboxManager.GetCurrentTask());
        }

        [Fact]
        public void KillRemovesTheUnitOrKnocksOutAReviverThatRisesAfterItsCountdown()
        {
            Skill blast = BattleBuilder.AttackSkill("Blast", 3f, 20, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            AddTechpriest(blast);
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 2, 2);
            warrior.isRevivable = true;
            NecronDataBase flayed = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Flayed", 8, 4, 3), 2, 1);
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Far", 8, 3, 3), 7, 7);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            INodeDestroyable reviver = (INodeDestroyable) BattleBuilder.Unit(warrior);
            INodeDestroyable victim = (INodeDestroyable) BattleBuilder.Unit(flayed);

            battle.ClickSkill(tp, blast);
            battle.ClickCell(2, 1);
            BattleBuilder.PlayStrike(tp);
            battle.ClickSkill(tp, blast);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);

            // The flayed one is gone; the warrior lies on its cell, its turn kept, counting down.
            Assert.Null(BattleBuilder.Unit(flayed));
            Assert.Empty(battle.Turns.GetTurnEntities(victim));
            Assert.True(reviver.GetLife().IsDead());
            Assert.Same(battle.GridNode(2, 2), reviver.GridNode);
            Assert.Single(battle.Turns.GetTurnEntities(reviver));
            Assert.Equal(3, reviver.ReviveCountdown);

            battle.EndTurn();
            Assert.Equal(2, reviver.ReviveCountdown);
            battle.EndTurn();
            Assert.True(reviver.GetLife().IsDead());
            // Its third turn down, it rises.
            battle.EndTurn();
            Assert.Equal(4, battle.Turns.GetTurnNumber());
            Assert.False(reviver.GetLife().IsDead());
            Assert.Equal(8, Life(warrior));
            Assert.Equal(0, reviver.ReviveCountdown);
        }

        static int Life(EntityControllableDataBase data)
        {
            return ((INodeDestroyable) BattleBuilder.Unit(data)).GetLife().Get(EntityLife.TYPE.HEALTH);
        }
    }
}
