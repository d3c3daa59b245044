using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.UI;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using ZenveVik.Utils;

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
            // The techpriest has no damage of its own, so each life below drops by the skill's
            // value only, e.g. a Shot of 3 takes 8 to 5.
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
            // With 3 movement points: (2, 2) lies 2√2 ≈ 2.83 away and (0, 3) lies 3 away, so both
            // are reached. (3, 3) lies 3√2 ≈ 4.24 away, too far.
            Assert.True(move.CanReach(battle.GridNode(2, 2)));
            Assert.True(move.CanReach(battle.GridNode(0, 3)));
            Assert.False(move.CanReach(battle.GridNode(3, 3)));
            // The vanguard stands on (1, 0), so that cell is refused.
            Assert.False(move.CanReach(battle.GridNode(1, 0)));
            Assert.Equal(new[] { battle.GridNode(0, 0), battle.GridNode(1, 1), battle.GridNode(2, 2) }, move.GetPath(battle.GridNode(2, 2)).GetNodes());

            // A first click shows the way, the second walks it.
            battle.ClickCell(2, 2);
            battle.ClickCell(2, 2);
            BattleBuilder.Settle();

            Assert.Equal(BattleBuilder.Cell(2, 2), tp.Position);
            Assert.Same(battle.GridNode(2, 2), tp.GridNode);
            // The distance walked, 2√2, is what the move has spent.
            Assert.Equal(2f * Mathf.Sqrt(2f), tp.GetSkills().GetSkillMove().GetData().nbUse, 3);
            TaskINodeSkillableSkillMovePrepare next = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>();
            // After the walk, a fresh prepare task is built. With about 0.17 left, even the next
            // cell is out of reach.
            Assert.NotSame(move, next);
            Assert.False(next.CanReach(battle.GridNode(2, 3)));
        }
    
        [Fact]
        public void SkillPaysItsCostsAndHitsTheTargetAndRefusesAnotherUseOrATargetOutOfRange()
        {
            // Shot has range 3 and damage 3. It costs 1 cognition point, has a 2-turn cooldown and
            // is limited to 1 use per turn.
            Skill shot = BattleBuilder.AttackSkill("Shot", 3f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourTacticalPointCost().Set("cost", 1),
                new SkillBehaviourCooldown().Set("cooldown", 2),
                new SkillBehaviourAttributable().Set("attributes", BattleBuilder.Modifiers(new AttributeSkillLimitUseInTurn().Set("value", 1f))));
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
            // 3 cognition points minus the cost of 1 leaves 2.
            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
            Assert.Equal(1, skill.GetData().nbUseInTurn);
            Assert.Equal(2, skill.GetCooldown());
            Assert.Equal(ActionErrorConfig.ERROR.LIMIT_USE_REACH, skill.GetInfo().CanExecute());

            // Used up this turn: the button refuses it.
            battle.ClickSkill(tp, shot);
            Assert.Null(BlackboxManager.GetSubTask<TaskSkillAttackSingleTargetPrepare>());
            Assert.IsType<TaskINodeControllableControlMe>(CurrentTask());
        }

        [Fact]
        public void ButtonRefusesASkillWithoutItsCognitionOrOnceTheTurnsActionIsSpent()
        {
            // The English text of the error key is loaded, so the message shown can be compared.
            I2.Loc.LocalizationManager.LoadSource("Key,Type,Desc,English\nUI/ErrorNotEnoughCognition,Text,,Not enough cognition\n");
            Skill lance = BattleBuilder.AttackSkill("Lance", 3f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourTacticalPointCost().Set("cost", 2));
            Skill shot = BattleBuilder.AttackSkill("Shot", 3f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            AddTechpriest(lance, shot);
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 12, 5, 3), 2, 2);
            battle.Launch(cognition: 1);
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            // One point held for two: the message, no aim, nothing spent.
            battle.ClickSkill(tp, lance);
            Assert.Equal("Not enough cognition", UIManager.GetUI<UIErrorMessage>().GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
            Assert.Null(BlackboxManager.GetSubTask<TaskSkillAttackSingleTargetPrepare>());
            battle.ClickCell(2, 2);
            BattleBuilder.Settle();
            Assert.Equal(12, Life(warrior));
            Assert.Equal(1, DungeonManager.GetMechanicus().data.tacticalPoint);

            // The turn's action spent, a second attack is refused.
            battle.ClickSkill(tp, shot);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            // The shot of 3 takes the warrior from 12 to 9.
            Assert.Equal(9, Life(warrior));
            battle.ClickSkill(tp, shot);
            Assert.Null(BlackboxManager.GetSubTask<TaskSkillAttackSingleTargetPrepare>());
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            Assert.Equal(9, Life(warrior));
            Assert.IsType<TaskINodeControllableControlMe>(CurrentTask());
        }

        [Fact]
        public void KillRemovesTheUnitOrKnocksOutAReviverThatRisesAfterItsCountdown()
        {
            Skill blast = BattleBuilder.AttackSkill("Blast", 3f, 20, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            AddTechpriest(blast);
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 2, 2);
            // Only this warrior can revive. The flayed one is removed when killed.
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
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);

            // The warrior lies on its cell, its turn kept, counting down.
            Assert.True(reviver.GetLife().IsDead());
            Assert.Same(battle.GridNode(2, 2), reviver.GridNode);
            Assert.Single(battle.Turns.GetTurnEntities(reviver));
            // The countdown starts at 3 and drops by one each turn.
            Assert.Equal(3, reviver.ReviveCountdown);

            battle.EndTurn();
            Assert.Equal(2, reviver.ReviveCountdown);

            // The next turn's action: the flayed one is gone.
            battle.ClickSkill(tp, blast);
            battle.ClickCell(2, 1);
            BattleBuilder.PlayStrike(tp);
            // A unit that cannot revive is removed and loses its turn entry.
            Assert.Null(BattleBuilder.Unit(flayed));
            Assert.Empty(battle.Turns.GetTurnEntities(victim));

            battle.EndTurn();
            Assert.True(reviver.GetLife().IsDead());
            // Its third turn down, it rises.
            battle.EndTurn();
            // Three turns after the kill, on turn 4, the countdown reaches 0 and the warrior is
            // back at full life.
            Assert.Equal(4, battle.Turns.GetTurnNumber());
            Assert.False(reviver.GetLife().IsDead());
            Assert.Equal(8, Life(warrior));
            Assert.Equal(0, reviver.ReviveCountdown);
        }

        [Fact]
        public void ConeLineAndBlastHitWhatTheirShapeReachesWithDodgeAsTheAttributesSay()
        {
            // The cone has a 60° angle, a range of 4 and a damage of 2.
            Skill flamer = BattleBuilder.AttackSkill("Flamer", new AreaRangeCone().Set("angle", 60f).SetRange(new ValueRangeFloat(0f, 4f)), 2,
                typeof(TaskSkillCognisFlamerPrepare), typeof(TaskSkillAttackConeAreaTargetMultiProjectilesExecute));
            Skill atomiser = BattleBuilder.AttackSkill("Atomiser", 6f, 3, typeof(TaskSkillSolarAtomiserPrepare), typeof(TaskSkillSolarAtomiserExecute));
            Skill shot = BattleBuilder.AttackSkill("Shot", 6f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute));
            Skill blast = BattleBuilder.SkillAsset("Blast", BattleBuilder.Types(SkillBehaviourType.TYPE.ACTION, SkillBehaviourType.TYPE.ATTACK_RANGE),
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo>
                {
                    Targets(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 6f)), 3, Faction.RELATION_TYPE.HOSTILE),
                    Targets(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 1.5f)), 1, Faction.RELATION_TYPE.HOSTILE)
                }),
                BattleBuilder.Tasks(new TaskSkillAttackSingleTargetCircleAreaPrepare(), new TaskSkillAttackSingleTargetExecute()));
            AddTechpriest(flamer, atomiser, shot, blast);
            NecronDataBase ahead = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Ahead", 8, 5, 3), 2, 0);
            NecronDataBase aside = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Aside", 8, 5, 3), 3, 1);
            NecronDataBase dodger = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Dodger", 8, 5, 3), 0, 3);
            // A dodge rate of 100 makes the first unit on the beam avoid every hit.
            dodger.dodgeRate = 100f;
            NecronDataBase behind = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Behind", 8, 5, 3), 0, 5);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            // The cone aimed along the row burns the two in front, not the one at its side.
            battle.ClickSkill(tp, flamer);
            battle.ClickCell(4, 0);
            BattleBuilder.PlayStrike(tp);
            Assert.Equal(new[] { 6, 6, 8, 8 }, new[] { Life(ahead), Life(aside), Life(dodger), Life(behind) });

            // The beam up the column goes through both; the first one dodges.
            battle.EndTurn();
            battle.ClickSkill(tp, atomiser);
            battle.ClickCell(0, 6);
            BattleBuilder.PlayStrike(tp);
            // The dodger at (0, 3) takes nothing. The one behind it takes 3, going from 8 to 5.
            Assert.Equal(new[] { 6, 6, 8, 5 }, new[] { Life(ahead), Life(aside), Life(dodger), Life(behind) });

            // A single shot passes over the one in front.
            battle.EndTurn();
            battle.ClickSkill(tp, shot);
            battle.ClickCell(0, 5);
            BattleBuilder.PlayStrike(tp);
            // The one behind drops from 5 to 2, and the dodger is untouched.
            Assert.Equal(2, Life(behind));

            // The blast also strikes the one beside its target.
            battle.EndTurn();
            battle.ClickSkill(tp, blast);
            battle.ClickCell(2, 0);
            BattleBuilder.PlayStrike(tp);
            // The target takes 3 (6 to 3). The unit at (3, 1) lies √2 ≈ 1.41 from it, inside the
            // 1.5 circle, and takes 1 (6 to 5).
            Assert.Equal(new[] { 3, 5, 8, 2 }, new[] { Life(ahead), Life(aside), Life(dodger), Life(behind) });
        }

        [Fact]
        public void ChainLeapsBehindItsTargetAndCommandFireHasTheTroopsShoot()
        {
            // The first entry hits the target for 3 within 3 cells. The second hits for 1 in a 90°
            // cone of 3 cells beyond it.
            SkillBehaviourTarget chainTargets = new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo>
            {
                Targets(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 3f)), 3, Faction.RELATION_TYPE.HOSTILE),
                Targets(new AreaRangeCone().Set("angle", 90f).SetRange(new ValueRangeFloat(0f, 3f)), 1, Faction.RELATION_TYPE.HOSTILE)
            });
            Skill tesla = BattleBuilder.SkillAsset("Tesla", BattleBuilder.Types(SkillBehaviourType.TYPE.ACTION, SkillBehaviourType.TYPE.ATTACK_RANGE), chainTargets,
                BattleBuilder.Tasks(new TaskSkillTeslaCarbinePrepare(), new TaskSkillAttackSingleTargetChainConeAreaExecute()));
            Skill command = BattleBuilder.SkillAsset("Command", BattleBuilder.Types(SkillBehaviourType.TYPE.ACTION),
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo> { Targets(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 3f)), 0, Faction.RELATION_TYPE.SAME) }),
                BattleBuilder.Tasks(new TaskSkillCommandFirePrepare(), new TaskSkillCommandFireExecute()));
            Skill rifle = BattleBuilder.AttackSkill("Rifle", 5f, 2, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                BattleBuilder.Tags(SkillBehaviourTag.TAG.BASE_ATTACK));
            AddTechpriest(tesla, command);
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 1, 3, 0, rifle));
            NecronDataBase main = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Main", 8, 5, 3), 2, 0);
            NecronDataBase behind = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Behind", 8, 5, 3), 4, 0);
            NecronDataBase aside = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Aside", 8, 5, 3), 2, 3);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 0, 1);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            battle.ClickSkill(tp, tesla);
            battle.ClickCell(2, 0);
            BattleBuilder.PlayStrike(tp);
            // Main takes 3 (8 to 5) and the one two cells behind takes 1 (8 to 7). The one at (2,
            // 3) lies outside the cone.
            Assert.Equal(new[] { 5, 7, 8 }, new[] { Life(main), Life(behind), Life(aside) });

            // On the next turn (the vanguard's passed), the vanguard fires on the order, at no cost
            // of its own.
            battle.EndTurn();
            battle.EndTurn();
            battle.ClickSkill(tp, command);
            battle.ClickCell(2, 3);
            BattleBuilder.PlayStrike(BattleBuilder.Unit(vanguard));
            // The vanguard's rifle, damage 2 at range 5, takes the target from 8 to 6.
            Assert.Equal(new[] { 5, 7, 6 }, new[] { Life(main), Life(behind), Life(aside) });
            // The order spends the techpriest's use, not the vanguard's.
            Assert.Equal(0, BattleBuilder.Unit(vanguard).GetSkills().GetAllSkills().First(s => s.GetRefSkill() == rifle).GetData().nbUseInTurn);
            Assert.Equal(1, tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == command).GetData().nbUseInTurn);
        }

        [Fact]
        public void HealCleanseAndProtocolMendCleanAndArmourTheirTargets()
        {
            Skill heal = BattleBuilder.SkillAsset("Heal", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(new TaskSkillEnginseerHealPrepare(), new TaskSkillEnginseerHealExecute()));
            Skill cleanse = BattleBuilder.SkillAsset("Cleanse", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(new TaskSkillCleansePrepare(), new TaskSkillCleanseExecute()));
            Skill protocol = BattleBuilder.SkillAsset("Protocol", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                new SkillBehaviourOwnerBuffable { buffs = { new BuffUpdateArmorPhysicalMax { armorMelee = 2, nbTurn = 2 }, new BuffUpdateArmorEnergicalMax { armorEnergical = 1, nbTurn = 2 } } },
                BattleBuilder.Tasks(null, new TaskSkillDefensiveProtocolExecute()));
            AddTechpriest(heal, cleanse, protocol);
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 1, 3));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.Deploy(vanguard, 0, 1);
            INodeControllable ally = BattleBuilder.Unit(vanguard);
            // The ally is hurt by 5 from 10, leaving 5 before the heal.
            BattleBuilder.Hurt(ally, 5);
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) ally, new BuffAcid { damagePerTurn = 1, nbTurn = -1 }));
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            battle.ClickSkill(tp, heal);
            battle.ClickCell(0, 1);
            BattleBuilder.Settle();
            // The heal brings the ally to 8.
            Assert.Equal(8, Life(vanguard));

            battle.ClickSkill(tp, cleanse);
            battle.ClickCell(0, 1);
            BattleBuilder.Settle();
            Assert.False(((INodeBuffable) ally).GetBuffs().Has<BuffAcid>());

            battle.ClickSkill(tp, protocol);
            // The protocol has no prepare, so the click alone applies the armour buffs.
            Assert.Equal(2, ((INodeDestroyable) tp).GetLife().GetMax(EntityLife.TYPE.ARMOR_PHYSICAL));
            Assert.Equal(1, ((INodeDestroyable) tp).GetLife().GetMax(EntityLife.TYPE.ARMOR_ENERGETIC));
        }

        [Fact]
        public void ReinforcementCallsATroopLeftOutAnywhereFreeWithTheCallersTurn()
        {
            Skill reinforce = BattleBuilder.SkillAsset("Reinforce", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                BattleBuilder.Tasks(null, new TaskSkillReinforcementExecute()));
            AddTechpriest(reinforce);
            SkitariiVanguardDataBase vanguard = battle.AddSquad<NodeSkitariiVanguard, SkitariiVanguardDataBase>(BattleBuilder.UnitData<SkitariiVanguardDataBase>("Vanguard", 10, 1, 3));
            // Deployment would cost 2, yet cognition stays at 3 below, so the reinforcement is
            // free.
            vanguard.cognitionPointCostDeployment = 2;
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 7, 7);
            battle.Launch(cognition: 3);
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            INodeControllable troop = BattleBuilder.Unit(vanguard);
            // The troop is not deployed before the call.
            Assert.False(SearchINodeControllableConstraints.Active(troop));

            // Out of the spawn area and free of cost.
            battle.ClickSkill(tp, reinforce);
            battle.Deploy(vanguard, 5, 5);
            battle.StartBattle();

            Assert.True(SearchINodeControllableConstraints.Active(troop));
            Assert.Equal(BattleBuilder.Cell(5, 5), troop.Position);
            Assert.Equal(3, DungeonManager.GetMechanicus().data.tacticalPoint);
            // The troop's single turn entry carries the caller's initiative of 9.
            Assert.Equal(9, Assert.Single(battle.Turns.GetTurnEntities(troop)).GetInitiative());
            Assert.IsType<TaskINodeControllableControlMe>(CurrentTask());
            // After the deployment, control returns to the techpriest.
            Assert.Same(tp, battle.Current);
        }

        [Fact]
        public void StudyOfPainCollectsFromASourceOutOfTheNoosphereUpToWhatIsLeftThisTurn()
        {
            Skill study = BattleBuilder.SkillAsset("Study", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo> { Targets(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 5f)), 3, Faction.RELATION_TYPE.NONE) }),
                BattleBuilder.Tasks(new TaskSkillStudyOfPainPrepare(), new TaskSkillStudyOfPainExecute()));
            techpriest = BattleBuilder.Techpriest("Tp", initiative: 9, skills: study);
            // A noosphere of radius 1 leaves the archive at (3, 3), 3√2 ≈ 4.24 away, outside it
            // but within the skill's range of 5.
            techpriest.noosphereRadius = 1f;
            techpriest.cognitionPointCollect = 2f;
            battle.AddSquad<NodeTechpriest, TechpriestDataBase>(techpriest);
            // The archive starts with 5 points at cell (3, 3).
            NodeTacticalPointNecronArchive archive = battle.AddArchive(5, 3, 3);
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 7, 7);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            Assert.Equal(0, DungeonManager.GetMechanicus().data.tacticalPoint);

            battle.ClickSkill(BattleBuilder.Unit(techpriest), study);
            battle.ClickCell(3, 3);
            BattleBuilder.Settle();

            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
            // The techpriest collects 2 and leaves 3 in the archive.
            Assert.Equal(3, archive.GetTacticalPoint());
        }

        static SkillBehaviourTargetInfo Targets(AreaRange area, int damage, Faction.RELATION_TYPE relation)
        {
            // The minimum and maximum are the same value, so every hit deals exactly that damage.
            return BattleBuilder.TargetInfo(area, new List<SkillBehaviourTargetInfoValue> { BattleBuilder.TargetValue(damage, damage, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL) }, relation);
        }

        static int Life(EntityControllableDataBase data)
        {
            // This reads health only. Armour is not counted.
            return ((INodeDestroyable) BattleBuilder.Unit(data)).GetLife().Get(EntityLife.TYPE.HEALTH);
        }
    }
}
