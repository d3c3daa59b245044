/*
 * Builds necron units from data assets that carry equipment and skills, uses that equipment
 * through the blackbox, saves and reloads the unit, and checks the localized texts. Units and
 * sides come from DungeonUnits, and each use of equipment goes through DungeonUnits.Run, so any
 * logged error fails the test. A save round trip serializes the unit's SavedNode to JSON and
 * injects each entry back into the same unit. The text test swaps the static language source, so
 * disposal reloads the shipped source before the base class resets the engine and deletes the data
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Sirenix.Serialization;
using TMPro;
using UnityEngine;
using Xunit;
using ZenveVik.I2Localization;
using ZenveVik.Utils;

namespace Game.Tests
{
    /// <summary>
    /// The equipment and skills a unit gets from its data asset, their uses, saves and the texts
    /// that describe them.
    /// </summary>
    public class EquipmentAndSkillTests : EngineTest, IDisposable
    {
        /// <summary>
        /// A single side is shared by every unit a test makes; Side gives it no relations.
        /// </summary>
        readonly Player necrons = DungeonUnits.Side(Faction.TYPE.NECRON, "Necrons");

        public EquipmentAndSkillTests()
        {
            Search.Clear();
        }

        // The language manager is static: each test leaves it with the source the game ships, in English.
        void IDisposable.Dispose()
        {
            // Undoes the small source loaded by the text test, so tests that run later find the
            // game's own keys again.
            LocalizationManager.LoadSource(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "I2Languages.csv")));
            LocalizationManager.CurrentLanguage = "English";
            // This resolves to the base class's public Dispose, because this explicit
            // implementation re-implements IDisposable; the language is restored before the base
            // class resets the game state.
            Dispose();
        }

        /// <summary>
        /// The behaviours list is not public, so it is set by name, as the asset's serialized list
        /// would be.
        /// </summary>
        static Skill SkillAsset(string name, params ISkillBehaviour[] behaviours)
        {
            Skill skill = ScriptableObject.CreateInstance<Skill>();
            skill.name = name;
            skill.Set("behaviours", new List<ISkillBehaviour>(behaviours));
            return skill;
        }

        static Equipment EquipmentAsset(string name, params IEquipmentBehaviour[] behaviours)
        {
            Equipment equipment = ScriptableObject.CreateInstance<Equipment>();
            equipment.name = name;
            equipment.Set("behaviours", new List<IEquipmentBehaviour>(behaviours));
            return equipment;
        }

        /// <summary>
        /// maxCapacity is the stock each unit starts a battle with: a unit that never used its
        /// grenades reads 3 items in stock here.
        /// </summary>
        static EquipmentBehaviourConsumable Consumable(int capacity)
        {
            return new EquipmentBehaviourConsumable().Set("maxCapacity", capacity);
        }

        /// <summary>A unit of the necron side: its uses of equipment refresh no skill bar.</summary>
        NodeNecronWarrior Warrior(params Equipment[] equipments)
        {
            // The unit has 10 health and no armour; the same Equipment asset may be listed on
            // several warriors.
            NecronDataBase data = DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 10, 0, 0);
            data.Set("equipments", new List<Equipment>(equipments));
            return DungeonUnits.NecronWarrior(data, necrons, Vector3.zero);
        }

        static void Use(IEquipment equipment, ISkill skill)
        {
            // Each call is one use, with a count of 1, played until the blackbox timeline is
            // empty.
            DungeonUnits.Run(new TaskIEquipmentUse(equipment, skill, 1));
        }

        /// <summary>
        /// The unit's state written and read back as the save files are, then handed to the unit
        /// as a loaded battle does.
        /// </summary>
        static void SaveAndLoad(ISaveable unit)
        {
            // Unity objects are not written into the JSON; they are gathered into references, and
            // the reader resolves them from that same list.
            byte[] bytes = SerializationUtility.SerializeValue(SavedNode.Get(unit), DataFormat.JSON, out List<UnityEngine.Object> references);
            SavedNode loaded = SerializationUtility.DeserializeValue<SavedNode>(new MemoryStream(bytes), DataFormat.JSON, references);
            // Each saved entry goes back to the unit under its own index, in the order
            // SavedNode.Get wrote them.
            for (int i = 0; i < loaded.data.Count; i++)
                unit.Inject(i, loaded.data[i]);
        }

        [Fact]
        public void AUnitsEquipmentHasItsOwnBehavioursCountsItsUsesAndComesBackFromASave()
        {
            // Worked case: with a stock of 3 and a limit of 2 uses per turn, two uses leave 1 in
            // stock, 0 uses left this turn and a total of 2. After the reload a third use leaves 0
            // in stock and a total of 3.
            Skill throwSkill = SkillAsset("Throw", new SkillBehaviourDescription { skillName = "Skills/Throw" });
            EquipmentBehaviourConsumable assetStock = Consumable(3);
            Equipment grenades = EquipmentAsset("Grenades", assetStock,
                new EquipmentBehaviourAttributable().Set("attributes", BattleBuilder.Modifiers(new AttributeSkillLimitUseInTurn().Set("value", 2f))),
                new EquipmentBehaviourSkillable().Set("mainSkill", throwSkill));
            NodeNecronWarrior first = Warrior(grenades);
            NodeNecronWarrior second = Warrior(grenades);

            IEquipment equipment = first.GetEquipedEquipments().Single();
            IEquipment other = second.GetEquipedEquipments().Single();
            EquipmentBehaviourConsumable stock = equipment.Get<EquipmentBehaviourConsumable>();
            // A unit gets its own copy of each behaviour, so the stock of one warrior never moves
            // the asset's stock or the other warrior's.
            Assert.NotSame(assetStock, stock);
            Assert.NotSame(stock, other.Get<EquipmentBehaviourConsumable>());
            ISkill skill = equipment.GetAdditionalSkills().Single();
            // The skill an equipment adds points back both to the asset skill and to its equipment
            // instance, and it appears in the unit's own skill list.
            Assert.Same(throwSkill, skill.GetRefSkill());
            Assert.Same(equipment, skill.GetEquipment());
            Assert.Contains(skill, first.GetSkills().GetAllSkills());

            Use(equipment, skill);
            Use(equipment, skill);
            Assert.Equal(1, equipment.GetData<EquipmentBehaviourConsumableData>().itemsInStock);
            Assert.Equal(3, other.GetData<EquipmentBehaviourConsumableData>().itemsInStock);
            Assert.Equal(0, equipment.GetRemainingUseInTurn());
            Assert.Equal(2, equipment.GetDefaultData().nbUseTotal);

            SaveAndLoad(first);

            IEquipment reloaded = first.GetEquipedEquipments().Single();
            // The reload builds new equipment objects; the counters carry over through the saved
            // data, not through the old instances.
            Assert.NotSame(equipment, reloaded);
            Assert.Equal(1, reloaded.GetData<EquipmentBehaviourConsumableData>().itemsInStock);
            Assert.Equal(0, reloaded.GetRemainingUseInTurn());
            ISkill reloadedSkill = reloaded.GetAdditionalSkills().Single();
            Assert.Contains(reloadedSkill, first.GetSkills().GetAllSkills());
            Assert.Same(reloaded, reloadedSkill.GetEquipment());
            Use(reloaded, reloadedSkill);
            Assert.Equal(0, reloaded.GetData<EquipmentBehaviourConsumableData>().itemsInStock);
            Assert.Equal(3, reloaded.GetDefaultData().nbUseTotal);
        }

        [Fact]
        public void AServoskullsEquipmentComesBackFromASaveWithItsStock()
        {
            // The servoskull's data is built here instead of through UnitData, so it has no life
            // set.
            ServoskullDataBase data = ScriptableObject.CreateInstance<ServoskullDataBase>();
            data.name = "Servoskull";
            data.Set("equipments", new List<Equipment> { EquipmentAsset("Scanner", Consumable(2), new EquipmentBehaviourAttributable()) });
            NodeServoskull servoskull = DungeonUnits.Unit<NodeServoskull, Servoskull, ServoskullDataMb>(data, necrons, Vector3.zero);
            // This equipment has no skill, so the use is made with a null skill: stock 2 becomes 1
            // and the total becomes 1.
            Use(servoskull.data.equipments.Gets().Single(), null);

            SaveAndLoad(servoskull);

            IEquipment reloaded = servoskull.data.equipments.Gets().Single();
            Assert.Equal(1, reloaded.GetData<EquipmentBehaviourConsumableData>().itemsInStock);
            Assert.Equal(1, reloaded.GetDefaultData().nbUseTotal);
        }

        [Fact]
        public void TheTextsOfAnEquipmentItsSkillAndABuffFillTheirValuesFromTheUnit()
        {
            // The columns are key, type, description and English; the texts read their values
            // through the {[NAME]} placeholders.
            LocalizationManager.LoadSource(
                "Key,Type,Desc,English\n" +
                "Skills/Grenade,Text,,Frag grenade\n" +
                "Skills/Grenade_Desc,Text,,Deals {[DAMAGE]} damage within {[RANGE]} squares\n" +
                "Equipments/Grenades_Stock,Text,,{[CONSUMABLE_QTMAX]} grenade per battle\n" +
                "Equipments/Grenades_Stock_Plural,Text,,{[CONSUMABLE_QTMAX]} grenades per battle\n" +
                "Buffs/Targeting_Desc,Text,,+{[CRITICAL]}% critical chance\n");
            LocalizationManager.CurrentLanguage = "English";
            // The circle reaches from 1 to 4 squares and deals 2 to 3 physical health damage.
            SkillBehaviourTargetInfo reach = BattleBuilder.TargetInfo(new AreaRangeCircle().SetRange(new ValueRangeFloat(1, 4)),
                new List<SkillBehaviourTargetInfoValue> { BattleBuilder.TargetValue(2, 3, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL) },
                Faction.RELATION_TYPE.HOSTILE);
            Skill throwSkill = SkillAsset("Throw",
                new SkillBehaviourTarget().Set("infos", new List<SkillBehaviourTargetInfo> { reach }),
                new SkillBehaviourDescription { skillName = "Skills/Grenade" }.Set("descriptions", new List<ILocalizable>
                {
                    new SkillI2LocItem("Skills/Grenade_Desc", null, new List<SkillI2LocDynamicValue>
                    {
                        new SkillI2LocTargetInfoValue().Set("paramName", SkillI2LocDynamicValue.PARAM_NAME.DAMAGE),
                        new SkillI2LocTargetInfoRange().Set("paramName", SkillI2LocDynamicValue.PARAM_NAME.RANGE)
                    }),
                    new EquipmentI2LocItem("Equipments/Grenades_Stock", null, new List<EquipmentI2LocDynamicValue>
                    {
                        new EquipmentI2LocBhvConsumableMax().SetParamName(EquipmentI2LocDynamicValue.PARAM_NAME.CONSUMABLE_QTMAX)
                    })
                }));
            // A stock of 3 is above 1, so the stock text takes the _Plural key: "3 grenades per
            // battle".
            NodeNecronWarrior warrior = Warrior(EquipmentAsset("Grenades", Consumable(3),
                new EquipmentBehaviourAttributable(), new EquipmentBehaviourSkillable().Set("mainSkill", throwSkill)));
            BuffGeneric targeting = new BuffGeneric { nbTurn = -1 };
            targeting.AddModifier(new AttributeRange().Set("value", 2f));
            targeting.AddModifier(new AttributeCritical(15));
            targeting.Set("descriptions", new List<ILocalizable>
            {
                new BuffI2LocItem("Buffs/Targeting_Desc", null, new List<BuffI2LocDynamicValue>
                {
                    new BuffI2LocAttributeCritical().SetParamName(BuffI2LocDynamicValue.PARAM_NAME.CRITICAL)
                })
            });
            // The buff goes through the task, so its range modifier already counts when the
            // tooltip reads the skill: a range of 1-4 plus 2 shows as 1-6.
            DungeonUnits.Run(new TaskINodeBuffableAdd(warrior, targeting));

            // The tooltip of the equipment, as the hub and the rewards show it.
            GameObject tooltip = new GameObject("EquipmentInfos");
            // The tooltip only needs its skills text field set; the text object is parented under
            // it.
            TextMeshProUGUI skillsText = new GameObject("Skills").AddComponent<TextMeshProUGUI>();
            skillsText.transform.SetParent(tooltip.transform);
            UIEquipmentInfos infos = tooltip.AddComponent<UIEquipmentInfos>().Set("txtSkills", skillsText);
            infos.Show(warrior.GetEquipedEquipments().Single());

            // The skill name comes out upper-cased on its own line, followed by one line for each
            // description entry in list order.
            Assert.Equal("FRAG GRENADE\nDeals 2-3 damage within 1-6 squares\n3 grenades per battle", skillsText.text);
            Assert.Equal("+15% critical chance\n", ((INodeBuffable) warrior).GetBuffs().Gets().Single().GetDescription());
        }
    }
}
