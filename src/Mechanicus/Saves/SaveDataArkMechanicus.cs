/*
 * Holds the saved Ark Mechanicus progress in two save sections. The team section keeps faction
 * colours, techpriests, unlocked troop blueprints and slot counts. The tech section keeps unlocked
 * blueprints, ship skills and numeric bonuses. The colour fields are nullable, so an unset value
 * falls back to the GameplayConfig defaults on first read, and each setter and DataLoaded push the
 * current values into global shader properties. Troop unlocks skip duplicates, unlock an
 * achievement for some troop types, and are grouped by type to keep the highest tier when
 * EntityData is built. A ship skill runs its effect once, when it is first added.
 */
using System;
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using UnityEngine;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Entities;
using ZenveVik.Platform;
using ZenveVik.AssetLibrary;


namespace Mechanicus.Saves
{
    public class SaveDataArkMechanicusTeam : SaveData
    {
        /// <summary>
        /// This and the next two nullable fields use null for "not chosen yet"; the matching getter
        /// fills the field from GameplayConfig on first read and keeps that value.
        /// </summary>
        [SerializeField] private Color? mechanicusPrimaryColor;
        [SerializeField] private float? mechanicusPrimaryIntensity;
        [SerializeField] private Color? mechanicusSecondaryColor;

        /// <summary>
        /// Order matters: DataLoaded binds entry i to the library's techpriest info at index i.
        /// </summary>
        public List<TechpriestData> techpriestsData;
        public List<TroopBlueprint> unlockedTroops;

        /// <summary>
        /// This and nbTroopSlots are not set by SetDefaultValues, so a new section starts with 0 of
        /// each.
        /// </summary>
        public int nbTechpriestSlots;
        public int nbTroopSlots;
        
        [System.Runtime.Serialization.OnSerializing]
        internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        /// <summary>
        /// The getters run while the colour fields are still null on a new instance, so they store
        /// and return the GameplayConfig defaults.
        /// </summary>
        public override void SetDefaultValues()
        {
            mechanicusPrimaryColor = GetPrimaryColor();
            mechanicusPrimaryIntensity = GetPrimaryIntensity();
            mechanicusSecondaryColor = GetSecondaryColor();
            techpriestsData = new List<TechpriestData>();
            unlockedTroops = new List<TroopBlueprint>();
        }

        public override void DataLoaded()
        {
            // Pushes the saved or default colours into global shader properties, so materials that
            // read these names use the loaded palette.
            Shader.SetGlobalColor("MechanicusPrimaryColor", GetPrimaryColor());
            Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GetPrimaryIntensity());
            Shader.SetGlobalColor("MechanicusSecondaryColor", GetSecondaryColor());
            
            //Adapt techpriestsData
            if(techpriestsData == null) return;
            // The shader globals are already set when a null list makes the method return early.
            // Any loaded info is replaced by position: entry 0 gets GetTechpriestInfo(0), entry 1
            // gets GetTechpriestInfo(1), and so on.
            var library = AssetLibrary.Get<MechanicusLibrary>();
            for (var index = 0; index < techpriestsData.Count; index++)
            {
                techpriestsData[index].info = library.GetTechpriestInfo(index);
            }
        }

        /// <summary>
        /// There is no duplicate check; the entry is appended to a list that must already exist
        /// from SetDefaultValues or loading.
        /// </summary>
        public void AddTechpriest(TechpriestData techpriestData)
        {
            techpriestsData.Add(techpriestData);
        }

        /// <summary>
        /// The Contains check comes first, so the achievements below are unlocked only the first
        /// time a blueprint is added. Each listed troop type maps to one achievement, and any other
        /// type unlocks none.
        /// </summary>
        public void UnlockedTroop(TroopBlueprint troop)
        {
            if (unlockedTroops.Contains(troop)) return;
            unlockedTroops.Add(troop);

            // Achievement
            if (troop.type == EntityDataBase.TYPE.SKITARII_RANGER) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_16);
            if (troop.type == EntityDataBase.TYPE.SKITARII_RANGER_MELEE) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_15);
            if (troop.type == EntityDataBase.TYPE.SKITARII_VANGUARD) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_18);
            if (troop.type == EntityDataBase.TYPE.SKITARII_VANGUARD_MELEE) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_17);
            if (troop.type == EntityDataBase.TYPE.KATAPHRON) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_19);
            if (troop.type == EntityDataBase.TYPE.KASTELAN_ROBOT) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_20);
            if (troop.type == EntityDataBase.TYPE.SICARIAN_INFILTRATOR) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_27);
            if (troop.type == EntityDataBase.TYPE.SICARIAN_RUSTALKER) Platform.Get().UnlockAchievement(AchievementConfig.ACH_BASE_28);
        }

        /// <summary>
        /// Keeps one blueprint per troop type, the one with the highest tier. On equal tiers the
        /// first one seen stays, because the comparison is strict. For example, unlocked tiers 1, 3
        /// and 2 of one type leave tier 3. Each call builds EntityData through EntityData.Create
        /// from the troop of each kept blueprint.
        /// </summary>
        public List<EntityData> GetBestAvailableTroops()
        {
            Dictionary<EntityDataBase.TYPE, TroopBlueprint> bestTroops = new Dictionary<EntityDataBase.TYPE, TroopBlueprint>();
            foreach (var troopUnlocked in unlockedTroops)
            {
                if (bestTroops.ContainsKey(troopUnlocked.type))
                {
                    if (troopUnlocked.tier > bestTroops[troopUnlocked.type].tier)
                        bestTroops[troopUnlocked.type] = troopUnlocked;
                }
                else
                {
                    bestTroops.Add(troopUnlocked.type, troopUnlocked);
                }
            }

            List<EntityData> entityData = new List<EntityData>();
            foreach (var troop in bestTroops.Values)
                entityData.Add(EntityData.Create(troop.troop));

            return entityData;
        }

        /// <summary>
        /// Rebuilds the whole best-troop list on each call and returns the first entry whose base
        /// data reports the requested type, or null when none matches.
        /// </summary>
        public EntityData GetTroop(EntityDataBase.TYPE type)
        {
            return GetBestAvailableTroops().Find(t => t.baseData.GetEntityType() == type);
        }

        /// <summary>
        /// Matches any tier of the type and skips null entries.
        /// </summary>
        public bool IsTroopUnlocked(EntityDataBase.TYPE type)
        {
            foreach (var troop in unlockedTroops)
            {
                if (troop == null) continue;
                if (troop.type == type)
                    return true;
            }

            return false;
        }

        public bool IsTroopUnlocked(TroopBlueprint troop)
        {
            return unlockedTroops.Contains(troop);
        }

        /// <summary>
        /// Needs an exact tier match; a higher unlocked tier does not count for a lower one.
        /// </summary>
        public bool IsTroopTierUnlocked(EntityDataBase.TYPE type,int tier)
        {
            foreach (var troop in unlockedTroops)
            {
                if (troop.type== type && troop.tier == tier)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A blueprint with no requireTroop counts as tier 1 and is always unlockable unless it is
        /// already unlocked; a higher tier needs the tier it requires unlocked first.
        /// </summary>
        public bool IsTroopTierUnlockable(TroopBlueprint troop)
        {
            //If already unlockd
            if (IsTroopUnlocked(troop))
                return false;

            //If not tier 1
            if (troop.requireTroop == null)
                return true;

            //Else if previous tier unlocked
            return IsTroopUnlocked(troop.requireTroop);
        }

        /// <summary>
        /// The first read of an unset colour stores the config value in the field, so later config
        /// changes do not reach a save that has already been read.
        /// </summary>
        public Color GetPrimaryColor()
        {
            if(mechanicusPrimaryColor == null)
                mechanicusPrimaryColor = GameplayConfig.marsPrimaryColor;
            return mechanicusPrimaryColor.Value;
        }

        public float GetPrimaryIntensity()
        {
            if (mechanicusPrimaryIntensity == null)
                mechanicusPrimaryIntensity = GameplayConfig.marsPrimaryIntensity;
            return mechanicusPrimaryIntensity.Value;
        }
        
        public Color GetSecondaryColor()
        {
            if(mechanicusSecondaryColor == null)
                mechanicusSecondaryColor = GameplayConfig.marsSecondaryColor;
            return mechanicusSecondaryColor.Value;
        }

        /// <summary>
        /// Assigns the value, then reads it back through the getter, so the global shader value
        /// matches the stored one.
        /// </summary>
        public void SetPrimaryColor(Color color)
        {
            mechanicusPrimaryColor = color;
            Shader.SetGlobalColor("MechanicusPrimaryColor", GetPrimaryColor());
        }

        public void SetPrimaryIntensity(float intensity)
        {
            mechanicusPrimaryIntensity = intensity;
            Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GetPrimaryIntensity());
        }

        public void SetSecondaryColor(Color color)
        {
            mechanicusSecondaryColor = color;
            Shader.SetGlobalColor("MechanicusSecondaryColor", GetSecondaryColor());
        }
    }

    /// <summary>
    /// The two lists are private and reached only through the methods below; this class does not
    /// modify the three public bonus fields.
    /// </summary>
    public class SaveDataArkMechanicusTech : SaveData
    {
        [SerializeField] private List<Blueprint> unlockedBlueprints;
        [SerializeField] private List<ShipSkill> unlockedShipSkills;

        public int additionalDeploymentPoints;
        public float reduceTroopDeploymentCost;
        public int cognitionBonusPoint;

        [System.Runtime.Serialization.OnSerializing]
        internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {

        }

        /// <summary>
        /// Only the two lists are created; the bonus fields keep their numeric defaults, which are
        /// zero on a new instance.
        /// </summary>
        public override void SetDefaultValues()
        {
            unlockedBlueprints = new List<Blueprint>();
            unlockedShipSkills = new List<ShipSkill>();
        }

        /// <summary>
        /// Nothing is rebuilt on load; in particular, restored ship skills are not executed again.
        /// </summary>
        public override void DataLoaded() { }

        public bool IsBlueprintUnlocked(Blueprint blueprint)
        {
            return unlockedBlueprints.Contains(blueprint);
        }

        /// <summary>
        /// Adding a blueprint that is already unlocked does nothing, so Contains keeps the list
        /// free of duplicates.
        /// </summary>
        public void UnlockBlueprint(Blueprint blueprint)
        {
            if (IsBlueprintUnlocked(blueprint))
                return;

            unlockedBlueprints.Add(blueprint);
        }

        /// <summary>
        /// Iterates the live list lazily, so unlocking or clearing blueprints while a caller is
        /// still enumerating makes List&lt;T&gt; throw InvalidOperationException.
        /// </summary>
        public IEnumerable<Blueprint> GetUnlockedBlueprints()
        {
            foreach (var blueprint in unlockedBlueprints)
                yield return blueprint;
        }

        public void ClearBlueprints()
        {
            unlockedBlueprints.Clear();
        }
        
        /// <summary>
        /// Execute runs before the skill is recorded and only when the skill was not already
        /// present, so each skill's effect is applied once per save.
        /// </summary>
        public void AddShipSkill(ShipSkill shipSkill)
        {
            if (!HasUnlockedShipSkill(shipSkill))
            {
                shipSkill.Execute();
                unlockedShipSkills.Add(shipSkill);
            }
        }
        
        public bool HasUnlockedShipSkill(ShipSkill shipSkill)
        {
            if (unlockedShipSkills.Contains(shipSkill))
                return true;

            return false;
        }
        
        /// <summary>
        /// For example, a base gauge size of 10 with cognitionBonusPoint 3 gives 13.
        /// </summary>
        public int GetCognitionGaugeSize()
        {
            return AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.baseCognitionGaugeSize + cognitionBonusPoint;
        }
    }
}
