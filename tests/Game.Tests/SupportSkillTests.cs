using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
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
    /// The support side of a battle: the machine spirit of the weapons, and the support skill
    /// families on their targets.
    /// </summary>
    public class SupportSkillTests : EngineTest, System.IDisposable
    {
        readonly ITestOutputHelper output;
        readonly BattleBuilder battle;

        public SupportSkillTests(ITestOutputHelper output)
        {
            this.output = output;
            battle = new BattleBuilder();
        }

        public new void Dispose()
        {
            foreach (string error in battle.Errors.Distinct())
                output.WriteLine(error);
            battle.Dispose();
            base.Dispose();
        }

        static Equipment EquipmentAsset(string name, params IEquipmentBehaviour[] behaviours)
        {
            Equipment equipment = BattleBuilder.Asset<Equipment>(name);
            equipment.Set("behaviours", new List<IEquipmentBehaviour>(behaviours));
            return equipment;
        }

        static int Life(EntityControllableDataBase data)
        {
            return ((INodeDestroyable) BattleBuilder.Unit(data)).GetLife().Get(EntityLife.TYPE.HEALTH);
        }

        [Fact]
        public void StimulateGivesTheChosenTechpriestItsBuffAndItsGains()
        {
            BuffStimulate stimulus = new BuffStimulate { nbTurn = 2 };
            stimulus.AddModifier(new AttributeDamage(2));
            stimulus.AddModifier(new AttributeCritical(10));
            stimulus.AddModifier(new AttributeMovementRangeMax(1));
            Skill stimulate = BattleBuilder.SkillAsset("Stimulate", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                new SkillBehaviourTargetBuffable { buffs = { stimulus } },
                BattleBuilder.Tasks(new TaskSkillStimulateSelectPrepare(), new TaskSkillStimulateSelectExecute()));
            TechpriestDataBase giver = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Giver", initiative: 9, skills: stimulate));
            TechpriestDataBase taker = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Taker", initiative: 2));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(giver, 0, 0);
            battle.Deploy(taker, 1, 1);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(giver);
            INodeControllable other = BattleBuilder.Unit(taker);
            float damage = other.GetAttributes().GetValue<AttributeDamage>();
            float movement = other.GetAttributes().GetValue<AttributeMovementRangeMax>();

            battle.ClickSkill(tp, stimulate);
            battle.ClickCell(1, 1);
            BattleBuilder.Settle();

            Assert.True(((INodeBuffable) other).GetBuffs().Has<BuffStimulate>());
            Assert.False(((INodeBuffable) tp).GetBuffs().Has<BuffStimulate>());
            Assert.Equal(damage + 2, other.GetAttributes().GetValue<AttributeDamage>());
            Assert.Equal(movement + 1, other.GetAttributes().GetValue<AttributeMovementRangeMax>());
            Assert.Equal(1, tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == stimulate).GetData().nbUseInTurn);
        }

        [Fact]
        public void GeneratorIsPreparedThenUsedFromItsInfoAndCharges()
        {
            Skill generator = BattleBuilder.SkillAsset("Generator", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                new SkillBehaviourOwnerBuffable { buffs = { new BuffEnhancedElectricGenerator { cognitionReduction = 1, nbTurn = 2 } } },
                BattleBuilder.Tasks(new TaskSkillElectricGeneratorPrepare(), new TaskSkillElectricGeneratorExecute()));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, skills: generator));
            battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 8, 5, 3), 6, 6);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);

            battle.ClickSkill(tp, generator);
            Assert.IsType<TaskSkillElectricGeneratorPrepare>(BlackboxManager.GetSubTask<TaskINodeSkillableSkillPrepare>());
            Assert.False(((INodeBuffable) tp).GetBuffs().Has<BuffEnhancedElectricGenerator>());
            // The use line of the skill's info panel.
            UISkillInfoStatUse use = new GameObject("Use").AddComponent<UISkillInfoStatUse>();
            use.Initialize(tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == generator), null);
            use.OnClick();
            BattleBuilder.Settle();

            Assert.True(((INodeBuffable) tp).GetBuffs().Has<BuffEnhancedElectricGenerator>());
            Assert.Equal(1, tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == generator).GetData().nbUseInTurn);
            Assert.IsType<TaskINodeControllableControlMe>(CurrentTask());
        }

        [Fact]
        public void NoiseReductorRevealsTheLifeOfTheUnitsInItsArea()
        {
            Skill reductor = BattleBuilder.SkillAsset("NoiseReductor", BattleBuilder.Types(SkillBehaviourType.TYPE.SUPPORT),
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo>
                {
                    BattleBuilder.TargetInfo(new AreaRangeCircle().SetRange(new ValueRangeFloat(0f, 2f)), new List<SkillBehaviourTargetInfoValue>(), Faction.RELATION_TYPE.HOSTILE)
                }),
                BattleBuilder.Tasks(null, new TaskSkillNoiseReductorExecute()));
            TechpriestDataBase techpriest = battle.AddSquad<NodeTechpriest, TechpriestDataBase>(BattleBuilder.Techpriest("Tp", initiative: 9, skills: reductor));
            NecronDataBase near = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Near", 8, 5, 3), 5, 5);
            NecronDataBase far = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Far", 8, 4, 3), 0, 7);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            INodeControllable warrior = BattleBuilder.Unit(near);
            Assert.False(((INodeNoospherable) warrior).HasBeenInMainNoosphere);

            // No prepare of the game builds it: it is run as a prepare would hand it its targets.
            ISkill skill = tp.GetSkills().GetAllSkills().First(s => s.GetRefSkill() == reductor);
            BattleBuilder.Run(new TaskSkillNoiseReductorExecute((INodeSkillable) tp, skill,
                new List<TargetDestroyableInfo> { new TargetDestroyableInfo(tp, (INodeDestroyable) warrior) }, battle.GridNode(5, 5)));

            Assert.True(((INodeNoospherable) warrior).HasBeenInMainNoosphere);
            Assert.False(((INodeNoospherable) BattleBuilder.Unit(far)).HasBeenInMainNoosphere);
            Assert.Equal(1, skill.GetData().nbUseInTurn);
        }

        [Fact]
        public void EachShotRaisesTheWeaponsMachineSpiritWhichOnceFullSwapsItsSkillForTheAngryOne()
        {
            // Both skills carry the link between them.
            SkillBehaviourMachineSpirit calmLink = new SkillBehaviourMachineSpirit();
            SkillBehaviourMachineSpirit angryLink = new SkillBehaviourMachineSpirit();
            Skill shot = BattleBuilder.AttackSkill("Shot", 3f, 1, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute),
                new SkillBehaviourAttributable().Set("attributes", BattleBuilder.Modifiers(new AttributeMachineSpiritIncrease().Set("value", 1f))), calmLink);
            Skill angryShot = BattleBuilder.AttackSkill("AngryShot", 3f, 4, typeof(TaskSkillAttackSingleTargetPrepare), typeof(TaskSkillAttackSingleTargetExecute), angryLink);
            foreach (SkillBehaviourMachineSpirit link in new[] { calmLink, angryLink })
                link.Set("baseSkill", shot).Set("machineSpiritSkill", angryShot);
            Equipment gun = EquipmentAsset("Gun", new EquipmentBehaviourAttributable(), new EquipmentBehaviourSkillable().Set("mainSkill", shot), new EquipmentBehaviourMachineSpirit().Set("valueMax", 2));
            TechpriestDataBase techpriest = BattleBuilder.Techpriest("Tp", initiative: 9);
            techpriest.damage = 0;
            techpriest.Set("equipments", new List<Equipment> { gun });
            battle.AddSquad<NodeTechpriest, TechpriestDataBase>(techpriest);
            NecronDataBase warrior = battle.AddWarrior(BattleBuilder.UnitData<NecronDataBase>("Warrior", 20, 5, 0, 0), 2, 2);
            battle.Launch();
            battle.Deploy(techpriest, 0, 0);
            battle.StartBattle();
            INodeControllable tp = BattleBuilder.Unit(techpriest);
            IEquipment weapon = tp.GetEquipedEquipments().Single();
            EquipmentBehaviourMachineSpiritData spirit = weapon.GetData<EquipmentBehaviourMachineSpiritData>();
            Assert.Equal(0, spirit.value);

            battle.ClickSkill(tp, shot);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            Assert.Equal(19, Life(warrior));
            Assert.Equal(1, spirit.value);
            Assert.False(spirit.IsAngry());

            // A second shot fills the gauge (the shot's limit of uses is its own).
            battle.EndTurn();
            BattleBuilder.Settle();
            Assert.Same(tp, battle.Current);
            battle.ClickSkill(tp, shot);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            Assert.Equal(2, spirit.value);
            Assert.True(spirit.IsAngry());

            // Its next turn the weapon's skill is the angry one, and preparing it shows the spirit.
            battle.EndTurn();
            BattleBuilder.Settle();
            Assert.Same(tp, battle.Current);
            ISkill weaponSkill = tp.GetEquipedSkills().Single(s => s.GetEquipment() == weapon);
            Assert.Same(angryShot, weaponSkill.GetRefSkill());
            battle.ClickSkill(tp, angryShot);
            Assert.True(UIManager.GetUI<UIBgMachineSpirit>().gameObject.activeSelf);
            battle.ClickCell(2, 2);
            BattleBuilder.PlayStrike(tp);
            Assert.Equal(14, Life(warrior));
        }
    }
}
