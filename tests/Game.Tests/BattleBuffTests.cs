/*
 * Checks, in short battles, that buffs act when their trigger comes. A `BattleBuilder` sets up one
 * techpriest with a single attack skill, and each test adds necron warriors at given cells. The
 * tests then launch, deploy the techpriest at (0, 0), give buffs through the buff-add task and
 * start the battle, in that order. They shoot through the skill UI, end turns, and read life,
 * attributes, buffs and the tactical point gauge. On dispose, each distinct error the builder
 * recorded is written to the test output before the builder and the base are disposed.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>
    /// Buffs in play: each fires on its trigger (a turn's edges, an attack, a kill, the start of
    /// the battle) and changes what it says.
    /// </summary>
    public class BattleBuffTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;
        /// <summary>
        /// The skill is tagged as a base attack, which the stealth test relies on to end the
        /// stealth.
        /// </summary>
        readonly Skill shot = BattleBuilder.AttackSkill("Shot", 4f, 3, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
            BattleBuilder.Tags(SkillBehaviourTag.TAG.BASE_ATTACK));
        readonly TechpriestDataBase techpriest;

        public BattleBuffTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
            techpriest = BattleBuilder.Techpriest("Tp", initiative: 9, skills: shot);
            // The damage is set to 0, so the damage attribute read later comes from the bonus
            // stacked by attacking.
            techpriest.damage = 0;
            battle.AddSquad<NodeTechpriest, TechpriestDataBase>(techpriest);
        }

        /// <summary>
        /// `new` hides the base `Dispose`, so the builder's errors are logged and the builder
        /// disposed before the base is disposed.
        /// </summary>
        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        INodeControllable Tp
        {
            // The node is looked up each time, so it reflects the unit as it stands in the battle.
            get { return BattleBuilder.Unit(techpriest); }
        }

        void Give(EntityControllableDataBase unit, Buff buff)
        {
            BattleBuilder.Run(new TaskINodeBuffableAdd((INodeBuffable) BattleBuilder.Unit(unit), buff));
        }

        void Shoot(int x, int z)
        {
            battle.ClickSkill(Tp, shot);
            battle.ClickCell(x, z);
            // The strike must be played for the attack to land and for the after-attack buffs to
            // fire.
            BattleBuilder.PlayStrike(Tp);
        }

        static int Life(EntityControllableDataBase data)
        {
            return ((INodeDestroyable) BattleBuilder.Unit(data)).GetLife().Get(EntityLife.TYPE.HEALTH);
        }

        [Fact]
        public void AttackBuffsFireAfterEachAttackAndKillBuffsOncePerKill()
        {
            NecronDataBase weak = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Weak", 4, 5, 3), 2, 1);
            NecronDataBase strong = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Strong", 20, 5, 3), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            Give(techpriest, new BuffCorruptedTechnologyAfterAttack { damagePerAttack = 2, nbTurn = -1 });
            Give(techpriest, new BuffRadiumBullets { damagePerAttack = 1, nbTurn = -1 });
            Give(techpriest, new BuffSicarianRustalkerDamageUpAfterAttack { damageUpAfterAttack = 1, nbTurn = -1 });
            Give(techpriest, new BuffCognitionPerKill { cpPerKill = 1, nbTurn = -1 });
            battle.StartBattle();

            Shoot(2, 2);
            // The strong warrior goes from 20 to 17.
            Assert.Equal(17, Life(strong));
            // The techpriest starts at 12 and loses 3 for this attack, and another 3 for the next
            // one below (12 − 6).
            Assert.Equal(12 - 3, Life(techpriest));
            // A single stacking buff holds a bonus of 1 after one attack.
            Assert.Equal(1, ((INodeBuffable) Tp).GetBuffs().Gets<BuffSicarianRustalkerDamageUpAfterAttack>().Single().damageBonus);

            // The stack adds to the next turn's shot, which kills: one kill, one cognition point.
            battle.EndTurn();
            Shoot(2, 1);
            // The killed unit is no longer found.
            Assert.Null(BattleBuilder.Unit(weak));
            Assert.Equal(12 - 6, Life(techpriest));
            // One kill with 1 point per kill gives a gauge of 1.
            Assert.Equal(1, DungeonManager.GetMechanicus().data.tacticalPoint);
            // Two attacks with a bonus of 1 each give 0 + 2 = 2 damage.
            Assert.Equal(2, Tp.GetAttributes().GetValue<AttributeDamage>());
        }
    
        [Fact]
        public void TurnEdgeBuffsHurtRepairAndGiveCognitionAtTheirEdge()
        {
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            Give(techpriest, new BuffAcid { damagePerTurn = 3, nbTurn = -1 });
            Give(techpriest, new BuffCognitionPerTurn { pointPerTurn = 2, nbTurn = -1 });
            Give(warrior, new BuffRepairPerTurnBeginTurn { pointPerTurn = 2, nbTurn = -1 });
            battle.StartBattle();

            // The turn begins with an empty gauge: it gets filled.
            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
            Shoot(2, 2);
            // The warrior drops from 8 to 5 after the shot.
            Assert.Equal(5, Life(warrior));
            // The acid has not fired yet, so the techpriest is still at 12 life.
            Assert.Equal(12, Life(techpriest));

            // The acid burns at the end of the techpriest's turn, the living metal mends at the
            // beginning of the warrior's; the gauge is not empty any more at the next turn.
            battle.EndTurn();
            Assert.Equal(2, battle.Turns.GetTurnNumber());
            // 12 − 3 = 9 after one turn end with acid.
            Assert.Equal(9, Life(techpriest));
            // 5 + 2 = 7 after the warrior's turn begins with its repair.
            Assert.Equal(7, Life(warrior));
            Assert.Equal(2, DungeonManager.GetMechanicus().data.tacticalPoint);
        }

        [Fact]
        public void StealthOfTheBattleStartHidesAndSharpensUntilTheFirstBaseAttack()
        {
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 20, 5, 3), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            // Fresh GUIDs identify the stealth buff and the critical bonus it grants.
            Give(techpriest, new BuffCogOccultarisStealth { criticalBonus = 100, buffGuid = System.Guid.NewGuid(), criticalGuid = System.Guid.NewGuid(), nbTurn = -1 });
            battle.StartBattle();

            Assert.True(((INodeBuffable) Tp).GetBuffs().Has<BuffStealth>());
            Assert.Equal(100, Tp.GetAttributes().GetValue<AttributeCritical>());

            // A critical hit: the top of the damage and half again. The base attack ends the stealth.
            Shoot(2, 2);
            // The warrior goes from 20 to 15.
            Assert.Equal(20 - 5, Life(warrior));
            Assert.False(((INodeBuffable) Tp).GetBuffs().Has<BuffStealth>());
        }
}
}
