/*
 * Collects battle tuning numbers and the rules that turn them into live values: distances rounded
 * down to a 0.1 grid, the turn delay before necrons revive after buffs are applied, and the number
 * of deployment points the necron side gets. The deployment helpers read shared state from
 * DungeonManager and BattleManager, so a dungeon, a mission and a battle room must already be
 * loaded when they are called. Both deployment helpers end with the same percentage bonus from
 * GameplayConfig.GetExtraNecronModifier.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Config
{
    public static class BattleGameplayConfig
    {
        /// <summary>
        /// The step that every distance from GetDistance is rounded down to.
        /// </summary>
        private const float DISTANCE_PRECISION = 0.1f;

        public const int DENFISE_MATRIX_DODGE = 100;
        public const int MINIMUM_CANTICLE_NEEDED = 1;
        public const int NB_TURN_TO_REANIMATE_NECRONS = 3;
        public const int NB_MAX_SCARABS = 4;
        public const int MACHINE_SPIRIT_PERCENT_CANCEL = 20;
        public const int MACHINE_SPIRIT_PERCENT_LESS_DAMAGE = 40;
        public const int MACHINE_SPIRIT_PERCENT_CRITICAL = 40;
        public const int SERVOSKULL_DEFAULT_EXTRACT_COGNITION = 1;
        public const int REINFORCEMENT_COOLDOWN = 1;
        public const float RADIUS_REINFORCEMENT_AROUND_TECHPRIEST = 4f;
        public const int MIN_INITIATIVE = -5;
        public const int MAX_INITIATIVE = 5;
        public const int INITIATIVE_MULTIPLIER = 100;
        public const int BATTLE_NECRON_DEPLOYMENT_BASE_POINT = 12;
        public const int BATTLE_NECRON_DEPLOYMENT_RANDOMFIGHT_POINT = 8;
        public const int BATTLE_NECRON_DEPLOYMENT_PLATFORM_POINT = 6;
        public const int BATTLE_NECRON_DEPLOYMENT_AWAKE_1_ADDITIONAL_POINT = 1;
        public const int BATTLE_NECRON_DEPLOYMENT_AWAKE_2_ADDITIONAL_POINT = 1;

        /// <summary>
        /// Measures between node centres, so the result goes through the same rounding.
        /// </summary>
        public static float GetDistance(INode start, INode end)
        {
            return BattleGameplayConfig.GetDistance(start.GetCenterPosition(), end.GetCenterPosition());
        }

        public static float GetDistance(Vector3 start, Vector3 end)
        {
            float distance = Vector3.Distance(start, end);

            // Rounds down to the precision step. For example, 3.47 gives Floor(34.7) = 34, then 34
            // * 0.1 ≈ 3.4, so a distance never rounds up past a threshold.
            distance = (Mathf.Floor(distance / BattleGameplayConfig.DISTANCE_PRECISION) * BattleGameplayConfig.DISTANCE_PRECISION);

            return distance;
        }

        public static int GetNbTurnToReanimateNecrons()
        {
            // A missing necron, missing data or missing buff list falls back to the base of 3
            // turns.
            NodePlayer necron = DungeonManager.GetNecron();

            if (necron == null || necron.data == null || necron.data.buffs == null)
                return NB_TURN_TO_REANIMATE_NECRONS;

            BuffPlayerNecronReviveAccelerated buff = necron.data.buffs.Get<BuffPlayerNecronReviveAccelerated>();

            if (buff != null)
            {
                // ONE_TURN cuts the delay from 3 to 2, while TWO_TURN and INSTANT both give 1; any
                // other type value falls through to the base of 3.
                switch (buff.type)
                {
                    case BuffPlayerNecronReviveAccelerated.TYPE.ONE_TURN: return 2;
                    case BuffPlayerNecronReviveAccelerated.TYPE.TWO_TURN: return 1;
                    case BuffPlayerNecronReviveAccelerated.TYPE.INSTANT: return 1;
                }
            }

            return NB_TURN_TO_REANIMATE_NECRONS;
        }

        /// <summary>
        /// Battle deployment
        /// </summary>
        public static int GetBattleDeploymentCapacity()
        {
            // Starts at 12. A dungeon event that belongs to neither the mission's custom events
            // nor its primary objective's events counts as a random fight and resets the base to
            // 8.
            int point = BATTLE_NECRON_DEPLOYMENT_BASE_POINT;

            if (DungeonManager.dungeonEvent != null)
            {
                if (!
                (DungeonManager.mission.customEvents.Contains(DungeonManager.dungeonEvent.GetDungeonEvent()) ||
                DungeonManager.mission.primaryObjective.GetEvents().Contains(DungeonManager.dungeonEvent.GetDungeonEvent()
                )))
                {
                    point = BATTLE_NECRON_DEPLOYMENT_RANDOMFIGHT_POINT;
                }
            }

            // The room template can add its own capacity value on top of the base.
            if (BattleManager.room.template.data.armyCapacityConstraint)
            {
                point += BattleManager.room.template.data.armyCapacityConstraintValue;
            }

            // Alarm levels stack: LEVEL1 adds 1 and LEVEL2 adds 1 more, so level 2 or higher gives
            // +2.
            if (DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel() >= DungeonAwakeLevel.ALARM_LEVEL.LEVEL1)
            {
                point += BATTLE_NECRON_DEPLOYMENT_AWAKE_1_ADDITIONAL_POINT;
            }
            if (DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel() >= DungeonAwakeLevel.ALARM_LEVEL.LEVEL2)
            {
                point += BATTLE_NECRON_DEPLOYMENT_AWAKE_2_ADDITIONAL_POINT;
            }

            // The modifier is applied as a percentage of the running total and truncated toward
            // zero. For example, 13 points with a modifier of 20 gives 13 + (int)2.6 = 15.
            point += (int)((point * Mechanicus.Config.GameplayConfig.GetExtraNecronModifier()) / 100f);

            return point;
        }

        public static int GetBattleDeploymentCapacityInContainer()
        {
            // Container deployment ignores the event, the room and the alarm level; only the base
            // of 6 and the percentage bonus apply, so a modifier of 50 gives 6 + 3 = 9.
            int point = BattleGameplayConfig.BATTLE_NECRON_DEPLOYMENT_PLATFORM_POINT;

            point += (int)((point * Mechanicus.Config.GameplayConfig.GetExtraNecronModifier()) / 100f);

            return point;
        }
    }
}
