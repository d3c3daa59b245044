/*
 * Tests damage, repair, death and buffs on dungeon units by running each effect as a task through
 * DungeonUnits.Run and then reading back a unit's life or held buffs. Units are a Mechanicus
 * servitor and a Necron warrior, built from unit data whose health and armour each test sets. Hits
 * come in two forms: flat hits whose points are fixed up front, and skill hits whose points come
 * from a min-max range and are then changed by the attacker's and target's attributes. xUnit
 * builds a fresh instance for each test, so the sides are new and the constructor clears Search
 * before every test.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A unit's life under hits and repairs, and the buffs it carries, through the tasks the
    /// battle runs.
    /// </summary>
    public class LifeAndBuffTests : EngineTest
    {
        /// <summary>
        /// Each side is built once per test instance; servitors join the Mechanicus side and
        /// warriors the Necron side, so side buffs can be checked against a unit of the other side.
        /// </summary>
        readonly Player mechanicus = DungeonUnits.Side(Faction.TYPE.MECHANICUS, "Mechanicus");
        readonly Player necrons = DungeonUnits.Side(Faction.TYPE.NECRON, "Necrons");

        public LifeAndBuffTests()
        {
            Search.Clear();
        }

        /// <summary>
        /// Builds a servitor with the given health and the two armour values, on the Mechanicus
        /// side at the origin.
        /// </summary>
        NodeServitor Servitor(int health, int armorPhysical, int armorEnergetic)
        {
            return DungeonUnits.Servitor(DungeonUnits.UnitData<ServitorDataBase>("Units/Servitor", health, armorPhysical, armorEnergetic), mechanicus, Vector3.zero);
        }

        /// <summary>
        /// Every entry becomes a HitInfoDamage whose min and max are both the given points, so the
        /// hit has no roll range. The source is null, so no attacker attributes enter the hit;
        /// OverrideDamages supplies the entries directly.
        /// </summary>
        static HitInfoFlatDamage Hit(INodeDestroyable target, params (int points, DamageConstant.DAMAGE_TYPE type)[] entries)
        {
            List<IHitInfoDamage> damages = new List<IHitInfoDamage>();
            foreach ((int points, DamageConstant.DAMAGE_TYPE type) in entries)
                damages.Add(new HitInfoDamage(points, points, type));
            return new HitInfoFlatDamage(new TargetDestroyableInfo(null, target).OverrideDamages(damages));
        }

        /// <summary>
        /// Base data is 10 health, 3 physical armour and 0 energetic armour, and the four combat
        /// values are then overwritten. The tests pass rates of 0 or 100, which fixes whether a hit
        /// is critical or dodged.
        /// </summary>
        NodeNecronWarrior Warrior(float damage, float critical, float piercing, float dodge)
        {
            NecronDataBase data = DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 10, 3, 0);
            data.damage = damage;
            data.criticalRate = critical;
            data.piercing = piercing;
            data.dodgeRate = dodge;
            return DungeonUnits.NecronWarrior(data, necrons, Vector3.one);
        }

        /// <summary>A hit of a skill of the source that deals min to max points of one kind.</summary>
        static HitInfoFlatDamage SkillHit(INodeSkillable source, INodeDestroyable target, int min, int max, DamageConstant.DAMAGE_TYPE type)
        {
            // The range and damage type go in as a hostile circle-area target value, and
            // SetResearcher hands them to the hit, so the source's attributes and the target's
            // dodge apply.
            SkillBehaviourTargetInfo values = BattleBuilder.TargetInfo(new AreaRangeCircle(),
                new List<SkillBehaviourTargetInfoValue> { BattleBuilder.TargetValue(min, max, type) }, Faction.RELATION_TYPE.HOSTILE);
            return new HitInfoFlatDamage(new TargetDestroyableInfo(source, target).SetResearcher(values));
        }

        /// <summary>
        /// The repair has no source and a fixed number of points of one kind.
        /// </summary>
        static HitInfoHeal Repair(INodeDestroyable target, int points, DamageConstant.DAMAGE_TYPE type)
        {
            return new HitInfoHeal(new TargetDestroyableInfo(null, target)
                .OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(points, points, type) }));
        }

        /// <summary>
        /// Gives current health, physical armour and energetic armour as a tuple, so asserts can
        /// compare against tuple literals.
        /// </summary>
        static (int health, int physical, int energetic) Life(INodeDestroyable unit)
        {
            EntityLife life = unit.GetLife();
            return (life.Get(EntityLife.TYPE.HEALTH), life.Get(EntityLife.TYPE.ARMOR_PHYSICAL), life.Get(EntityLife.TYPE.ARMOR_ENERGETIC));
        }

        static Buff Add(INodeBuffable unit, Buff buff)
        {
            // generatedBuff is the unit's own copy of the buff, or null when the unit refuses it.
            TaskINodeBuffableAdd add = new TaskINodeBuffableAdd(unit, buff);
            DungeonUnits.Run(add);
            return add.generatedBuff;
        }

        static List<Buff> Held(INodeBuffable unit)
        {
            // Copies the buffs into a new list, so a caller can remove buffs while looping over
            // the result.
            return new List<Buff>(unit.GetBuffs().Gets());
        }

        [Fact]
        public void AHitTakesArmourOfItsKindFirstThenHealthRepairStopsAtTheMaximumAndZeroKills()
        {
            NodeServitor servitor = Servitor(10, 3, 4);
            Assert.Equal((10, 3, 4), Life(servitor));

            // An energetic then a physical entry: each armour absorbs its own kind, the rest reaches health.
            DungeonUnits.Run(new TaskINodeDestroyableDamage(servitor, Hit(servitor,
                (6, DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC), (5, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL)), null));
            // Worked through: 6 energetic points meet 4 armour, and 2 reach health; 5 physical
            // points meet 3 armour, and 2 more reach health. That leaves 10 - 4 = 6 health.
            Assert.Equal((6, 0, 0), Life(servitor));

            // 9 points from 6 health would reach 15, but health stops at the maximum of 10, so the
            // clamped value records only the 4 points actually restored.
            HitInfoHeal repair = Repair(servitor, 9, DamageConstant.DAMAGE_TYPE.HEALTH);
            DungeonUnits.Run(new TaskINodeDestroyableRepair(servitor, repair));
            Assert.Equal((10, 0, 0), Life(servitor));
            Assert.Equal(4, repair.GetClampedValues()[EntityLife.TYPE.HEALTH]);

            // A HEALTH hit of 15 against 10 health records only the 10 points taken, and the unit
            // is dead at zero.
            HitInfoFlatDamage fatal = Hit(servitor, (15, DamageConstant.DAMAGE_TYPE.HEALTH));
            DungeonUnits.Run(new TaskINodeDestroyableDamage(servitor, fatal, null));
            Assert.Equal(10, fatal.GetClampedValues().Values.Sum());
            Assert.Equal((0, 0, 0), Life(servitor));
            Assert.True(SearchAllConstraints.Dead(servitor));
        }

        [Fact]
        public void ASkillHitTakesTheAttackersDamageCriticalAndPiercingAndTheTargetsDodge()
        {
            NodeNecronWarrior attacker = Warrior(damage: 2, critical: 100, piercing: 1, dodge: 0);
            NodeServitor target = Servitor(10, 3, 0);

            // Critical: the top of 3-4 and half of it again, 6, plus the damage bonus of 2. One
            // armour point is pierced, so the armour takes 2 and the health 6.
            HitInfoFlatDamage critical = SkillHit(attacker, target, 3, 4, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL);
            DungeonUnits.Run(new TaskINodeDestroyableDamage(target, critical, null));
            Assert.Equal(DamageConstant.HIT_TYPE.HIT_CRITICAL, critical.GetHitType());
            Assert.Equal((4, 1, 0), Life(target));

            // The roles reverse here: the servitor attacks a warrior whose dodge rate is 100.
            NodeNecronWarrior dodger = Warrior(damage: 0, critical: 0, piercing: 0, dodge: 100);
            HitInfoFlatDamage dodged = SkillHit(target, dodger, 5, 5, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL);
            DungeonUnits.Run(new TaskINodeDestroyableDamage(dodger, dodged, null));
            Assert.Equal(DamageConstant.HIT_TYPE.DODGE, dodged.GetHitType());
            // A dodged hit records no clamped values, and the warrior keeps its base life of (10,
            // 3, 0).
            Assert.Empty(dodged.GetClampedValues());
            Assert.Equal((10, 3, 0), Life(dodger));

            // The modifier goes on the attacker, and it turns the warrior's certain dodge into a
            // plain hit.
            target.GetAttributes().AddModifier(new AttributeDamagePhysicalUndodgeable().Set("value", 1f));
            HitInfoFlatDamage undodgeable = SkillHit(target, dodger, 5, 5, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL);
            DungeonUnits.Run(new TaskINodeDestroyableDamage(dodger, undodgeable, null));
            Assert.Equal(DamageConstant.HIT_TYPE.HIT, undodgeable.GetHitType());
            // The 5 physical points meet 3 physical armour, and the remaining 2 reach health.
            Assert.Equal((8, 0, 0), Life(dodger));
        }

        [Fact]
        public void ThePlayersPhysicalDamageReductionLowersOnlyPhysicalHits()
        {
            NodeServitor servitor = Servitor(20, 0, 0);
            // This side buff belongs to the player node of the servitor's side, not to the
            // servitor itself.
            DungeonUnits.Run(new TaskNodePlayerBuffAdd(DungeonUnits.PlayerNode(mechanicus), new BuffPlayerReduceDamagePhysicalTaken().Set("reduiceDamage", 2)));

            DungeonUnits.Run(new TaskINodeDestroyableDamage(servitor, Hit(servitor, (5, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL)), null));
            // The physical hit is reduced by 2 (5 - 2 = 3 taken). The energetic hit below takes
            // its full 5.
            Assert.Equal((17, 0, 0), Life(servitor));
            DungeonUnits.Run(new TaskINodeDestroyableDamage(servitor, Hit(servitor, (5, DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC)), null));
            Assert.Equal((12, 0, 0), Life(servitor));
        }

        [Fact]
        public void ADeadUnitTakesNoRepairAndARaisedMaximumDoesNotBringItBack()
        {
            NodePlayer side = DungeonUnits.PlayerNode(mechanicus);
            NodeServitor fallen = Servitor(10, 2, 0);
            // A HEALTH hit of 12 against 10 health and 2 physical armour kills the unit; the
            // armour is left at 2, as the later assert shows.
            DungeonUnits.Run(new TaskINodeDestroyableDamage(fallen, Hit(fallen, (12, DamageConstant.DAMAGE_TYPE.HEALTH)), null));
            Assert.True(SearchAllConstraints.Dead(fallen));

            DungeonUnits.Run(new TaskINodeDestroyableRepair(fallen, Repair(fallen, 5, DamageConstant.DAMAGE_TYPE.HEALTH)));
            DungeonUnits.Run(new TaskNodePlayerBuffAdd(side, new BuffPlayerUpdateHpMax { hp = 4 }));

            // The side buff raises the dead unit's maximum to 10 + 4 = 14, yet neither this nor
            // the earlier repair restores any health.
            Assert.Equal(14, ((INodeDestroyable) fallen).GetLife().GetMax(EntityLife.TYPE.HEALTH));
            Assert.Equal((0, 2, 0), Life(fallen));
            Assert.True(SearchAllConstraints.Dead(fallen));
        }

        [Fact]
        public void AUnitHoldsCopiesOfItsBuffsTheirTurnsRunOutAndASingletonReplacesItsTwin()
        {
            NodeServitor servitor = Servitor(10, 0, 0);
            BuffGeneric twoTurns = new BuffGeneric { nbTurn = 2, decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.TURN };
            twoTurns.AddModifier(new AttributeDamage(3));

            // The unit stores an equal copy, not the object passed in, so later turn counts change
            // only the copy.
            Buff held = Add(servitor, twoTurns);
            Assert.NotSame(twoTurns, held);
            Assert.Equal(twoTurns, held);
            Assert.Equal(3f, servitor.GetAttributes().GetValue<AttributeDamage>());
            // Buffs that count down on full turns and on base attacks, plus one with nbTurn -1,
            // are added to check that a normal end of turn leaves them in place.
            Buff fullTurn = Add(servitor, new BuffCritical { nbTurn = 1, decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.FULL_TURN });
            Buff baseAttack = Add(servitor, new BuffDodge { nbTurn = 1, decreaseBehaviour = Buff.DECREASE_BEHAVIOUR.BASE_ATTACK });
            Buff lasting = Add(servitor, new BuffGeneric { nbTurn = -1 });

            DungeonUnits.Run(new TaskINodeBuffableEndTurn(servitor));
            Assert.Equal(1, held.nbTurn);
            Assert.Equal(2, twoTurns.nbTurn);
            // The second end of turn brings the two-turn copy to zero and removes it, which also
            // drops its damage modifier. The other buffs remain, listed newest first.
            DungeonUnits.Run(new TaskINodeBuffableEndTurn(servitor));
            Assert.Equal(new[] { lasting, baseAttack, fullTurn }, Held(servitor));
            Assert.Equal(0f, servitor.GetAttributes().GetValue<AttributeDamage>());

            // Each of these buffs leaves only on its own kind of end event; the -1 buff survives
            // both.
            DungeonUnits.Run(new TaskINodeBuffableEndFullTurn(servitor));
            DungeonUnits.Run(new TaskINodeBuffableEndBaseAttack(servitor, null));
            Assert.Equal(new[] { lasting }, Held(servitor));

            BuffDisarm disarm = new BuffDisarm { nbTurn = 1 };
            // Adding the same disarm twice keeps only the second copy, now at the front. Its
            // instance number differs from the first, so the replacement is a new instance.
            Buff first = Add(servitor, disarm);
            Buff second = Add(servitor, disarm);
            Assert.Equal(new[] { second, lasting }, Held(servitor));
            Assert.NotEqual(first.instanceNumber, second.instanceNumber);
            Assert.Equal(second.instanceNumber, Held(servitor)[0].instanceNumber);
        }

        [Fact]
        public void ABuffRefusesAUnitItsConstraintDoesNotFitOrThatIsOutOfPlay()
        {
            NodeServitor servitor = Servitor(10, 0, 0);
            BuffGeneric forTechpriests = new BuffGeneric().Set("constraints", new List<IBuffConstraint> { new BuffConstraintTechpriest() });
            BuffGeneric forServitors = new BuffGeneric().Set("constraints", new List<IBuffConstraint> { new BuffConstraintServitor() });

            // The techpriest constraint refuses a servitor and Add returns null, while the
            // servitor constraint lets the buff in.
            Assert.Null(Add(servitor, forTechpriests));
            Assert.NotNull(Add(servitor, forServitors));
            Assert.Equal(new Buff[] { forServitors }, Held(servitor));

            // Once the unit's GameObject is inactive, even a buff with no constraints is refused
            // and the held buffs stay the same.
            servitor.gameObject.SetActive(false);
            Assert.Null(Add(servitor, new BuffGeneric()));
            Assert.Equal(new Buff[] { forServitors }, Held(servitor));
        }

        [Fact]
        public void AHealthBuffRaisesTheMaximumAndItsRemovalRestoresIt()
        {
            NodeServitor servitor = Servitor(10, 0, 0);

            // Adding 5 to the maximum also lifts current health from 10 to 15.
            Buff held = Add(servitor, new BuffUpdateHpMax { hp = 5, nbTurn = 1 });
            Assert.Equal(15f, servitor.GetAttributes().GetValue<AttributeHPMax>());
            Assert.Equal((15, 0, 0), Life(servitor));
            Assert.Equal(15, ((INodeDestroyable) servitor).GetLife().GetMax(EntityLife.TYPE.HEALTH));

            // Removing the buff by its instance number lowers both the maximum and the current
            // health back to 10.
            DungeonUnits.Run(new TaskINodeBuffableRemove(servitor, held, held.instanceNumber));
            Assert.Equal(10f, servitor.GetAttributes().GetValue<AttributeHPMax>());
            Assert.Equal((10, 0, 0), Life(servitor));
            Assert.Equal(10, ((INodeDestroyable) servitor).GetLife().GetMax(EntityLife.TYPE.HEALTH));
        }

        [Fact]
        public void ASideBuffChangesTheAttributesOfEveryUnitOfTheSideAndItsRemovalRestoresThem()
        {
            NodePlayer side = DungeonUnits.PlayerNode(mechanicus);
            NodeServitor servitor = Servitor(10, 2, 0);
            NodeNecronWarrior enemy = DungeonUnits.NecronWarrior(DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 8, 0, 0), necrons, Vector3.one);
            float baseDamage = servitor.GetAttributes().GetValue<AttributeDamage>();

            // All three buffs are added to the side's player node, yet they change its servitor:
            // health 10 + 4, physical armour 2 + 3, and damage plus 2. The enemy warrior is left
            // unchanged.
            DungeonUnits.Run(new TaskNodePlayerBuffAdd(side, new BuffPlayerUpdateDamage { damage = 2 }));
            DungeonUnits.Run(new TaskNodePlayerBuffAdd(side, new BuffPlayerUpdateHpMax { hp = 4 }));
            DungeonUnits.Run(new TaskNodePlayerBuffAdd(side, new BuffPlayerUpdateArmorPhysicalMax { armorPhysical = 3 }));
            Assert.Equal(baseDamage + 2, servitor.GetAttributes().GetValue<AttributeDamage>());
            Assert.Equal(0f, enemy.GetAttributes().GetValue<AttributeDamage>());
            Assert.Equal((14, 5, 0), Life(servitor));
            Assert.Equal((8, 0, 0), Life(enemy));

            // Held returns a copy, so removing buffs inside this loop is allowed.
            foreach (Buff buff in Held(side))
                DungeonUnits.Run(new TaskNodePlayerBuffRemove(side, buff));
            Assert.Empty(Held(side));
            Assert.Equal(baseDamage, servitor.GetAttributes().GetValue<AttributeDamage>());
            Assert.Equal(10f, servitor.GetAttributes().GetValue<AttributeHPMax>());
            Assert.Equal(2f, servitor.GetAttributes().GetValue<AttributeArmorPhysicalMax>());
            Assert.Equal((10, 2, 0), Life(servitor));
            // After every side buff is removed, no attribute modifier remains on the servitor.
            Assert.Empty(servitor.GetAttributes().GetAllModifiers());
        }
    }
}
