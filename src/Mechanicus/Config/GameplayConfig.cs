/*
 * Holds gameplay tuning as a ScriptableObject asset created from the Config/Gameplay menu.
 * Per-asset fields hold reward ranges, capacities and thresholds, and static members hold
 * difficulty presets and helpers. The static helpers read global state rather than the asset:
 * SaveManager's current save settings, the story's clamped overall Necron countdown, and
 * DungeonManager's current mission and visited rooms. The four difficulty helpers add a
 * per-difficulty constant to the matching value in the save's Settings and return 0 while no save
 * is loaded. The other helpers expect SaveManager and DungeonManager to be ready.
 */
using UnityEngine;
using Mechanicus.Saves;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Config
{
    [CreateAssetMenu(menuName = "Config/Gameplay")]
    public class GameplayConfig : ScriptableObject
    {
        public float overallAwakeningNecronIntervalMissionDifficulty = 10;
        public const int NEW_GAME_OVERALL_AWAKENING_NECRON = 0;
        public const int MIN_OVERALL_AWAKENING_NECRON = 0;
        public const int MAX_OVERALL_AWAKENING_NECRON = 100;

        public int nbGlyphClickToReveal = 1;

        public int baseCognitionGaugeSize = 4;
        public int maxAugmentCapacity = 33;
        public int baseMissionDeploymentCapacity = 6;

        public float rewardRandomInterval = 0.1f;
        public float rewardRandomIntervalBlackstone = 0.09f;
        
        public int fieldOfViewMinimumPoints = 3;
        
        // Mission
        public int rewardMissionBlackstoneMin = 50;
        public int rewardMissionBlackstoneMax = 200;

        /// <summary>
        /// Explicit values keep each level's number fixed if members are reordered or new ones are
        /// inserted.
        /// </summary>
        public enum DIFFICULTY
        {
            CASUAL = 0,
            NORMAL = 1,
            HARD = 2,
            IMPOSSIBLE = 3
        }
        
        /// <summary>
        /// Per-difficulty presets. GetBlackstoneStart, GetNecronLifeModifier,
        /// GetExtraNecronModifier and GetExtraFight add these on top of the save's own Settings
        /// values.
        /// </summary>
        public const int casualStartBlackstone = 200;
        public const int normalStartBlackstone = 0;
        public const int hardStartBlackstone = 0;
        public const int impossibleStartBlackstone = 0;

        public const int casualNecronLife = -25;
        public const int normalNecronLife = 0;
        public const int hardNecronLife = 25;
        public const int impossibleNecronLife = 50;

        public const int casualExtraNecron = -25;
        public const int normalExtraNecron = 0;
        public const int hardExtraNecron = 25;
        public const int impossibleExtraNecron = 50;

        public const int casualExtraFight = 0;
        public const int normalExtraFight = 0;
        public const int hardExtraFight = 1;
        public const int impossibleExtraFight = 1;

        // Map
        public int rewardEventBlackstoneMin = 10;
        public int rewardEventBlackstoneMax = 50;

        public int rewardEventCognitionAddMin = 1;
        public int rewardEventCognitionAddMax = 3;

        public int rewardEventCognitionSubtractMin = 1;
        public int rewardEventCognitionSubtractMax = 3;

        public int rewardEventDamageMin = 2;
        public int rewardEventDamageMax = 5;
        public int rewardEventDamageGroupMin = 1;
        public int rewardEventDamageGroupMax = 3;

        public int rewardEventHealMin = 2;
        public int rewardEventHealMax = 5;
        public int rewardEventHealGroupMin = 1;
        public int rewardEventHealGroupMax = 3;

        public int rewardEventAwakeningIncreaseMin = 3;
        public int rewardEventAwakeningIncreaseMax = 6;

        public int rewardEventAwakeningDecreaseMin = 3;
        public int rewardEventAwakeningDecreaseMax = 5;

        public int rewardNecronPropsDestroyAwakeLevelReduce = 2;
        /// <summary>
        /// Private, so it is read only through GetRewardNecronPropsScannedBlackstone, which scales
        /// it. SerializeField keeps it editable on the asset.
        /// </summary>
        [SerializeField] private int rewardNecronPropsScannedBlackstone = 25;
        /// <summary>
        /// Scales the base by the countdown as a percentage, then by the save's BlackstoneModifier
        /// percentage, truncating each step to int. With base 25, countdown 40 and modifier 20: 25
        /// + (int)10 = 35, then 35 + (int)7 = 42. Passing false skips the modifier step.
        /// </summary>
        public int GetRewardNecronPropsScannedBlackstone(bool modifier = true)
        {
            float modifierR = 0f;
            if (modifier)
            {
                modifierR += SaveManager.Get().dataArk.Settings.BlackstoneModifier / 100f;
            }
            
            int value = rewardNecronPropsScannedBlackstone + (int)(rewardNecronPropsScannedBlackstone * SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown() * 0.01F);
            return value + (int)(value * modifierR);
        }

        /// <summary>
        /// These are static, so Unity does not serialize them with the asset, and every instance
        /// shares one copy. Changing one at runtime affects every reader.
        /// </summary>
        public static Color marsPrimaryColor = new Color(0.79607844f, 0.15294118f, 0.15294118f);
        public static float marsPrimaryIntensity = 0f;
        public static Color marsSecondaryColor = new Color(0.8235294f, 0.7137255f, 0.69803923f);
        
        public static Color metalicaPrimaryColor = new Color(1f, 1f, 1f);
        public static float metalicaPrimaryIntensity = 0f;
        public static Color metalicaSecondaryColor = new Color(0.79607844f, 0.15294118f, 0.15294118f);
        
        public static Color ryzaPrimaryColor = new Color(1f, 0.30980393f, 0f);
        public static float ryzaPrimaryIntensity = 0.524f;
        public static Color ryzaSecondaryColor = new Color(0.79607844f, 0.15294118f, 0.15294118f);
        
        
        /// <summary>
        /// Returns a non-positive amount, ten per missing life point: lifeMax 10 and lifeCurrent 7
        /// give -30. A current life above the max gives a positive value.
        /// </summary>
        public static int GetTechpriestLifeBlackstoneMalus(int lifeMax, int lifeCurrent)
        {
            int lifeDiff = lifeMax - lifeCurrent;
            return 10 * -lifeDiff;
        }
        
        /// <summary>
        /// Full life pays 80% of baseCost rounded up, any partial life pays 50% rounded up, and no
        /// life pays 0. For example, baseCost 15 gives 8 when wounded. The float division keeps
        /// ratios such as 3/4 from truncating to 0.
        /// </summary>
        public static int GetTroopLifeBlackstoneBonus(int lifeCurrent, int lifeMax, int baseCost)
        {
            float ratio = lifeCurrent / (float) lifeMax;
            if (ratio >= 1)
            {
                return Mathf.CeilToInt(baseCost * 0.8F);
            }
            if (ratio > 0)
            {
                return Mathf.CeilToInt(baseCost * 0.5F);
            }
            
            return 0;
        }
        
        public static int GetNecronKilledBonus(int score, int nbKilled)
        {
            return score * nbKilled;
        }

        /// <summary>
        /// The countdown as a fraction plus 0.15, with no clamp: a countdown of 40 gives 0.55.
        /// </summary>
        public static float GetBlueprintQuality()
        {
            return SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown() * 0.01F + 0.15f;
        }
        
        /// <summary>
        /// Rooms already in the mission's visitedRooms cost nothing. This only reads the set and
        /// does not mark the room as visited.
        /// </summary>
        public static int GetVisitRoomAwakeCost(Vector2 roomPosition)
        {
            if (DungeonManager.GetMechanicus().data.visitedRooms.Contains(roomPosition))
                return 0;

            return Saves.SaveManager.Get().dataArk.Settings.AwakeningRoom;
        }

        /// <summary>
        /// Unlike GetBlueprintQuality, this adds random jitter in [-0.2, 0.2] and clamps the result
        /// to 0..1. For example, a countdown of 90 plus jitter of 0.15 gives 1.05, returned as 1.
        /// </summary>
        public static float GetEventRewardQuality()
        {
            return Mathf.Clamp01(SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown() * 0.01F + Random.Range(-0.2f, 0.2f));
        }

        /// <summary>
        /// Each full 10 countdown points above the mission's necronAwakeningRequirement add one
        /// fight, capped at 3. A countdown of 45 against a requirement of 20 gives floor(2.5) = 2.
        /// Anything at or below the requirement gives 0.
        /// </summary>
        public static int GetAdditionalFights()
        {
            float necronOccurences = SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown() -
                                     DungeonManager.mission.necronAwakeningRequirement;
            return necronOccurences > 0
                ? Mathf.Clamp(Mathf.FloorToInt(necronOccurences / 10F), 0, 3)
                : 0;
        }

        /// <summary>
        /// Only Casual adds a preset (200). The Normal, Hard and Impossible start constants are 0,
        /// so those cases return the save's BlackstoneStart alone.
        /// </summary>
        public static int GetBlackstoneStart()
        {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
            {
                return 0;
            }
            switch (SaveManager.Get().dataArk.Settings.Difficulty)
            {
                case DIFFICULTY.CASUAL:
                    return casualStartBlackstone + SaveManager.Get().dataArk.Settings.BlackstoneStart;
                case DIFFICULTY.NORMAL:
                    return SaveManager.Get().dataArk.Settings.BlackstoneStart;
                case DIFFICULTY.HARD:
                    return SaveManager.Get().dataArk.Settings.BlackstoneStart;
                case DIFFICULTY.IMPOSSIBLE:
                    return SaveManager.Get().dataArk.Settings.BlackstoneStart;
                default:
                    return SaveManager.Get().dataArk.Settings.BlackstoneStart;
            }
        }
        /// <summary>
        /// Adds the difficulty preset to the save's NecronLife: Hard with a saved NecronLife of 10
        /// returns 35, and Casual with 0 returns -25. Normal and unknown difficulties return the
        /// saved value unchanged.
        /// </summary>
        public static int GetNecronLifeModifier()
        {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
            {
                return 0;
            }
            switch (SaveManager.Get().dataArk.Settings.Difficulty)
            {
                case DIFFICULTY.CASUAL:
                    return casualNecronLife + SaveManager.Get().dataArk.Settings.NecronLife;
                case DIFFICULTY.NORMAL:
                    return SaveManager.Get().dataArk.Settings.NecronLife;
                case DIFFICULTY.HARD:
                    return hardNecronLife + SaveManager.Get().dataArk.Settings.NecronLife;
                case DIFFICULTY.IMPOSSIBLE:
                    return impossibleNecronLife + SaveManager.Get().dataArk.Settings.NecronLife;
                default:
                    return SaveManager.Get().dataArk.Settings.NecronLife;
            }
        }
        /// <summary>
        /// Same scheme as GetNecronLifeModifier, using the ExtraNecron presets and the save's
        /// ExtraNecron.
        /// </summary>
        public static int GetExtraNecronModifier()
        {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
            {
                return 0;
            }
            switch (SaveManager.Get().dataArk.Settings.Difficulty)
            {
                case DIFFICULTY.CASUAL:
                    return casualExtraNecron + SaveManager.Get().dataArk.Settings.ExtraNecron;
                case DIFFICULTY.NORMAL:
                    return SaveManager.Get().dataArk.Settings.ExtraNecron;
                case DIFFICULTY.HARD:
                    return hardExtraNecron + SaveManager.Get().dataArk.Settings.ExtraNecron;
                case DIFFICULTY.IMPOSSIBLE:
                    return impossibleExtraNecron + SaveManager.Get().dataArk.Settings.ExtraNecron;
                default:
                    return SaveManager.Get().dataArk.Settings.ExtraNecron;
            }
        }
        /// <summary>
        /// Hard and Impossible add one fight to the save's ExtraFight; the Casual preset is 0.
        /// </summary>
        public static int GetExtraFight()
        {
            if (SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
            {
                return 0;
            }
            switch (SaveManager.Get().dataArk.Settings.Difficulty)
            {
                case DIFFICULTY.CASUAL:
                    return casualExtraFight + SaveManager.Get().dataArk.Settings.ExtraFight;
                case DIFFICULTY.NORMAL:
                    return SaveManager.Get().dataArk.Settings.ExtraFight;
                case DIFFICULTY.HARD:
                    return hardExtraFight + SaveManager.Get().dataArk.Settings.ExtraFight;
                case DIFFICULTY.IMPOSSIBLE:
                    return impossibleExtraFight + SaveManager.Get().dataArk.Settings.ExtraFight;
                default:
                    return SaveManager.Get().dataArk.Settings.ExtraFight;
            }
        }
    }
}
