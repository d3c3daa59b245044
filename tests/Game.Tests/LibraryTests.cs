/*
 * Checks that the AssetLibrary components of the startup scene serve their assets to the game code
 * that asks for them. Library<T> builds each library on an inactive object and sets its serialized
 * fields by name. It then activates the object so its start-up runs with those fields in place.
 * Each test then runs real game code that reads from a library: the mission reward, the buff
 * graphics and the blood effect on a hit. AssetLibrary.Get then returns that very instance.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using Xunit;
using ZenveVik.AssetLibrary;

namespace Game.Tests
{
    /// <summary>
    /// The libraries of the startup scene hand the game the assets it asks for by kind.
    /// </summary>
    public class LibraryTests : EngineTest
    {
        public LibraryTests()
        {
            Search.Clear();
        }

        /// <summary>A library object of the scene, its fields set as the scene file sets them.</summary>
        static T Library<T>(params (string field, object value)[] fields) where T : AssetLibrary
        {
            // Activation comes last so the component starts with its fields already set; the buff
            // test asserts AssetLibrary.Get returns this instance.
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T library = go.AddComponent<T>();
            foreach ((string field, object value) in fields)
                library.Set(field, value);
            go.SetActive(true);
            return library;
        }

        static NecronDataBase EnemyData(EntityDataBase.TYPE type, int score)
        {
            // Unit data with 10 life loaded from Units/ plus the type name; its kind and
            // end-mission score are set on top.
            NecronDataBase data = DungeonUnits.UnitData<NecronDataBase>("Units/" + type, 10, 0, 0);
            data.necronType = type;
            return data.Set("resourceEndMissionScore", score);
        }

        [Fact]
        public void TheMissionReportPricesEachEnemyKilledFromTheDataTheLibraryHoldsForItsKind()
        {
            NecronsConfig necrons = ScriptableObject.CreateInstance<NecronsConfig>();
            // Only warriors and lords are configured, worth 5 and 20.
            necrons.configs = new Dictionary<EntityDataBase.TYPE, EntityControllableDataBase>
            {
                { EntityDataBase.TYPE.NECRON_WARRIOR, EnemyData(EntityDataBase.TYPE.NECRON_WARRIOR, 5) },
                { EntityDataBase.TYPE.NECRON_LORD, EnemyData(EntityDataBase.TYPE.NECRON_LORD, 20) }
            };
            Library<MechanicusLibrary>(("necronsConfig", necrons));
            Deployment deployment = new Deployment(null, null, null);

            // Kills: two warriors, a lord and a flayed one. The reward is 5 + 20 + 5 = 30, and the
            // flayed one, having no config, adds nothing.
            deployment.stats.necronsKilled.AddRange(new[] { EntityDataBase.TYPE.NECRON_WARRIOR, EntityDataBase.TYPE.NECRON_LORD, EntityDataBase.TYPE.NECRON_WARRIOR, EntityDataBase.TYPE.NECRON_FLAYED_ONE });

            Assert.Equal(30, deployment.GetNecronsReward());
            // The library's config returns the very data object set for the lord.
            Assert.Same(necrons.configs[EntityDataBase.TYPE.NECRON_LORD], AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(EntityDataBase.TYPE.NECRON_LORD));
        }

        [Fact]
        public void TheBuffLibraryGivesTheGraphicsOfABuffByItsKind()
        {
            BuffGraphicData disarmGraphics = new BuffGraphicData();
            BuffGraphicData stimulateGraphics = new BuffGraphicData();
            // Keys are Buff instances, yet a new BuffStimulate finds the stored graphics and
            // BuffDodge finds none, so lookup goes by buff kind rather than by instance.
            BuffLibrary library = Library<BuffLibrary>(("buffGraphicData", new Dictionary<Buff, BuffGraphicData>
            {
                { new BuffDisarm(), disarmGraphics },
                { new BuffStimulate(), stimulateGraphics }
            }));
            Player necrons = DungeonUnits.Side(Faction.TYPE.NECRON, "Necrons");
            NodeNecronWarrior warrior = DungeonUnits.NecronWarrior(DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 10, 0, 0), necrons, Vector3.zero);
            // The task creates its own buff, generatedBuff, which is a different object from the
            // dictionary key yet maps to disarmGraphics.
            TaskINodeBuffableAdd add = new TaskINodeBuffableAdd(warrior, new BuffDisarm { nbTurn = 1 });
            DungeonUnits.Run(add);

            Assert.Same(library, AssetLibrary.Get<BuffLibrary>());
            Assert.Same(disarmGraphics, library.GetGraphicData(add.generatedBuff));
            Assert.Same(stimulateGraphics, library.GetGraphicData(new BuffStimulate()));
            Assert.Null(library.GetGraphicData(new BuffDodge()));
        }

        [Fact]
        public void AHitOnAUnitWithBloodPlaysTheBloodEffectOfTheLibraryWhereItLands()
        {
            GameObject bloodPrefab = new GameObject("Blood");
            bloodPrefab.SetActive(false);
            // The library prefab, with a duration of 0; it stays inactive, and the hit spawns a
            // separate instance.
            VFX blood = bloodPrefab.AddComponent<VFX>().Set("duration", 0f);
            Library<VFXLibrary>(("bloodDamage", blood));
            Player mechanicus = DungeonUnits.Side(Faction.TYPE.MECHANICUS, "Mechanicus");
            Player necrons = DungeonUnits.Side(Faction.TYPE.NECRON, "Necrons");
            NodeServitor attacker = DungeonUnits.Servitor(DungeonUnits.UnitData<ServitorDataBase>("Units/Servitor", 10, 0, 0), mechanicus, Vector3.zero);
            NodeNecronWarrior target = DungeonUnits.NecronWarrior(DungeonUnits.UnitData<NecronDataBase>("Units/Warrior", 10, 0, 0), necrons, new Vector3(2, 0, 0));
            // Fixes the damage at 4 physical health damage, so the warrior's life goes from 10 to
            // 6.
            TargetDestroyableInfo info = new TargetDestroyableInfo(attacker, target)
                .OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(4, 4, DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL) });

            DungeonUnits.Run(new TaskINodeSkillableHitDefault(attacker, attacker, new HitInfoFlatDamage(info), null,
                NodeConfig.EVENT.None, null, NodeConfig.EVENT.None));

            // FindObjectsOfType skips inactive objects, so the single result is the spawned copy
            // rather than the prefab, playing at the target's centre.
            VFX played = Object.FindObjectsOfType<VFX>().Single();
            Assert.NotSame(blood, played);
            Assert.True(played.IsPlaying);
            Assert.Equal(target.GetCenterPosition(), played.transform.position);
            Assert.Equal(6, ((INodeDestroyable) target).GetLife().Get(EntityLife.TYPE.HEALTH));
        }
    }
}
