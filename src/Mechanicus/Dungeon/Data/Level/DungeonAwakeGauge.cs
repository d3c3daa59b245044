using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Necron awakening of one mission. The value rises as the Mechanicus explore and fight; every
    /// VALUE_PER_LEVEL points it reaches the next AWAKE_LEVEL, up to the last one, where the value
    /// stops.
    /// </summary>
    [Serializable]
    public class DungeonAwakeGauge
    {
        /// <summary>
        /// Points between two alarm levels.
        /// </summary>
        public const int VALUE_PER_LEVEL = 10;

        [SerializeField]
        private int awakeValue;

        public DungeonAwakeGauge()
        {
        }

        public int GetAwakeValue()
        {
            return awakeValue;
        }

        /// <summary>
        /// The value at which the last alarm level is reached.
        /// </summary>
        public int GetMaxAwakeValue()
        {
            return VALUE_PER_LEVEL * (GetLevels().Length - 1);
        }

        /// <summary>
        /// Kept between 0 and the maximum.
        /// </summary>
        public void SetAwakeValue(int value)
        {
            awakeValue = Mathf.Clamp(value, 0, GetMaxAwakeValue());
        }

        public void IncreaseAwakeValue(int value)
        {
            SetAwakeValue(awakeValue + value);
        }

        public void DecreaseAwakeValue(int value)
        {
            SetAwakeValue(awakeValue - value);
        }

        /// <summary>
        /// Position of the current alarm level among all levels, from 0.
        /// </summary>
        public int GetCurrentAlarmLevelIndex()
        {
            return Mathf.Clamp(awakeValue / VALUE_PER_LEVEL, 0, GetLevels().Length - 1);
        }

        public AWAKE_LEVEL GetCurrentAlarmLevel()
        {
            return GetLevels()[GetCurrentAlarmLevelIndex()];
        }

        public bool IsMaxLevel()
        {
            return GetCurrentAlarmLevelIndex() >= GetLevels().Length - 1;
        }

        /// <summary>
        /// How far the value has gone towards the next level, from 0 to 1; 1 once the last level is
        /// reached. With 10 points a level, 23 gives 0.3.
        /// </summary>
        public float GetNormalizedAwakeValue()
        {
            if (IsMaxLevel())
            {
                return 1f;
            }

            return (awakeValue % VALUE_PER_LEVEL) / (float) VALUE_PER_LEVEL;
        }

        /// <summary>
        /// Every alarm level, lowest first.
        /// </summary>
        private static AWAKE_LEVEL[] GetLevels()
        {
            if (levels == null)
            {
                levels = (AWAKE_LEVEL[]) Enum.GetValues(typeof(AWAKE_LEVEL));
                Array.Sort(levels);
            }

            return levels;
        }

        private static AWAKE_LEVEL[] levels;
    }
}
