using System;
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using ZenveVik.AssetLibrary;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A mission as the save knows it: its state, the awakening of its dungeon, and the blueprint,
    /// ship skill and troop rewards drawn when it was first offered, which it keeps until it is
    /// finished.
    /// </summary>
    [Serializable]
    public class MissionData
    {
        public enum MISSION_STATE
        {
            PENDING,
            SUCCESS,
            FAILED,
            /// <summary>
            /// Same state as FAILED.
            /// </summary>
            FAILURE = FAILED
        }

        public Mission mission;
        public MISSION_STATE state;
        public DungeonAwakeGauge awakeGauge;
        public List<Blueprint> blueprintRewards = new List<Blueprint>();
        public List<ShipSkill> shipSkillRewards = new List<ShipSkill>();
        public List<TroopBlueprint> troopBlueprintRewards = new List<TroopBlueprint>();

        public MissionData()
        {
        }

        /// <summary>
        /// Starts the awakening of the mission at 0 and draws its rewards.
        /// </summary>
        public MissionData(Mission mission, MISSION_STATE state)
        {
            this.mission = mission;
            this.state = state;
            this.awakeGauge = new DungeonAwakeGauge();
            DrawRewards();
        }

        /// <summary>
        /// Asks each blueprint, ship skill and troop reward of the mission for a pick, leaving out
        /// what this mission already holds.
        /// </summary>
        private void DrawRewards()
        {
            if (this.mission == null)
            {
                return;
            }

            foreach (MissionReward reward in this.mission.GetRewards())
            {
                MissionRewardBlueprint rewardBlueprint = reward as MissionRewardBlueprint;
                if (rewardBlueprint != null)
                {
                    Blueprint blueprint = rewardBlueprint.PickBlueprint(this.blueprintRewards);
                    if (blueprint != null)
                    {
                        this.blueprintRewards.Add(blueprint);
                    }
                    continue;
                }

                MissionRewardShipSkill rewardShipSkill = reward as MissionRewardShipSkill;
                if (rewardShipSkill != null)
                {
                    ShipSkill shipSkill = rewardShipSkill.PickShipSkill(this.shipSkillRewards);
                    if (shipSkill != null)
                    {
                        this.shipSkillRewards.Add(shipSkill);
                    }
                    continue;
                }

                MissionRewardTroop rewardTroop = reward as MissionRewardTroop;
                if (rewardTroop != null)
                {
                    TroopBlueprint troopBlueprint = rewardTroop.PickTroopBlueprint(this.troopBlueprintRewards);
                    if (troopBlueprint != null)
                    {
                        this.troopBlueprintRewards.Add(troopBlueprint);
                    }
                }
            }
        }

        /// <summary>
        /// Deployment capacity of the mission: the base of the gameplay config plus the points the
        /// ship technologies add.
        /// </summary>
        public int GetDeploymentPoints()
        {
            int points = 0;
            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library != null && library.gameplayConfig != null)
            {
                points = library.gameplayConfig.baseMissionDeploymentCapacity;
            }

            if (SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.tech != null)
            {
                points += SaveManager.Get().dataArk.tech.additionalDeploymentPoints;
            }
            return points;
        }
    }
}
