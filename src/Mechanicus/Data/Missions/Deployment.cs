/*
 * Records one mission run: the troops, canticles and mission chosen at deployment, plus per-entity
 * results, kill stats and an awake gauge that other code fills in. It turns these into a data
 * total. DataEarnedTotal adds the stored dataEarned to four reward methods, and each of them is
 * recomputed from current state on every read. The per-entity and per-kill amounts come from
 * GameplayConfig, and the objective amount comes from the mission's primary objective.
 */
using System;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Canticles;
using System.Collections.Generic;
using UnityEngine;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Entities;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Data.Missions
{
    [Serializable]
    public class Deployment
    {
        [Serializable]
        public class TechpriestDataResult
        {
            public int currentLife;
            public bool dead;
        }

        [Serializable]
        public class TroopDataResult
        {
            /// <summary>
            /// One entry per recorded troop life value; GetTroopsReward makes one bonus call per
            /// entry, so a key holding [5, 0] adds two bonuses, one for life 5 and one for life 0.
            /// </summary>
            public List<int> lifeCurrents = new List<int>();
        }

        public int dataEarned;
        /// <summary>
        /// Starts as SUCCESS and stays that way until other code changes it; nothing in this class
        /// reads it.
        /// </summary>
        public MissionData.MISSION_STATE missionState = MissionData.MISSION_STATE.SUCCESS;
        public DungeonAwakeGauge awakeGauge;
        public Dictionary<TechpriestData, TechpriestDataResult> techpriestResult;
        public Dictionary<EntityData, TroopDataResult> troopResult;
        public StatsContainer stats;

        [SerializeField]
        public List<EntityData> Troops { get; private set; }
        [SerializeField]
        public List<Canticle> Canticles { get; private set; }
        [SerializeField]
        public Mission Mission { get; private set; }

        public int DataEarnedTotal
        {
            get
            {
                return dataEarned + GetTechpriestsReward() + GetTroopsReward() + GetNecronsReward() + GetObjectiveReward();
            }
        }

        /// <summary>
        /// Canticles may be passed as null and is replaced with an empty list, but troops and
        /// mission are stored as given. The two result dictionaries start empty, so the techpriest
        /// and troop rewards are 0 until something fills them.
        /// </summary>
        public Deployment(List<EntityData> troops, List<Canticle> canticles, Mission mission)
        {
            this.Troops = troops;
            this.Canticles = canticles;
            this.Mission = mission;
            if (this.Canticles == null)
            {
                this.Canticles = new List<Canticle>();
            }
            techpriestResult = new Dictionary<TechpriestData, TechpriestDataResult>();
            troopResult = new Dictionary<EntityData, TroopDataResult>();
            stats = new StatsContainer();
        }

        /// <summary>
        /// Clears only the three properties; dataEarned, missionState, the result dictionaries and
        /// stats keep their values.
        /// </summary>
        public void Reset()
        {
            this.Troops = null;
            this.Canticles = null;
            this.Mission = null;
        }

        public int GetTechpriestsReward()
        {
            int result = 0;
            // Only the dictionary keys are used here: each techpriest's max HP attribute and its
            // current GetLife() go to GameplayConfig, and each techpriest adds one value.
            foreach (TechpriestData data in techpriestResult.Keys)
            {
                result += GameplayConfig.GetTechpriestLifeBlackstoneMalus((int)data.attributes.GetValue<AttributeHPMax>(null), data.GetLife());
            }
            return result;
        }

        public int GetTroopsReward()
        {
            int result = 0;
            foreach(EntityData data in troopResult.Keys)
            {                
                foreach (int currentLife in troopResult[data].lifeCurrents)
                {
                    result += GameplayConfig.GetTroopLifeBlackstoneBonus(currentLife, data.baseData.life.GetRawMax(EntityLife.TYPE.HEALTH), data.baseData.GetMissionDeploymentCost());
                }
            }

            return result;
        }

        public int GetNecronsReward()
        {
            int result = 0;
            if (stats != null)
            {
                // Each entry in necronsKilled counts on its own, so two kills of the same type add
                // that type's bonus twice. Types with no entry in the necrons config are skipped,
                // and the count passed is always 1.
                foreach (EntityDataBase.TYPE type in stats.necronsKilled)
                {
                    EntityControllableDataBase data = AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(type);
                    if (data == null)
                    {
                        continue;
                    }
                    result += GameplayConfig.GetNecronKilledBonus(data.GetResourceEndMissionScore(), 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the first reward of data type in the primary objective counts; later ones are
        /// ignored. With none of that type, or no objective or reward list, it returns 0.
        /// </summary>
        public int GetObjectiveReward()
        {
            if (this.Mission.primaryObjective == null || this.Mission.primaryObjective.rewards == null)
            {
                return 0;
            }
            foreach (MissionReward reward in this.Mission.primaryObjective.rewards)
            {
                MissionRewardData rewardData = reward as MissionRewardData;
                if (rewardData != null)
                {
                    return rewardData.GetQuantity(true);
                }
            }
            return 0;
        }
    }
}
