/*
 * Cleans the dungeon, then picks which victory ending to load. It loads Scaevola if every Scaevola
 * mission is done in the ark save, otherwise Videx if every Videx mission is done, and otherwise
 * the default ending. The branch that matches reports its own analytics tag, queues achievement
 * unlocks through CheckVictoryAchievements and then appends its loading step, and the task stops
 * at that first match.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Platform;
using ZenveVik.Utils.Fmod;
using Mechanicus.Config;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploEndingVictory : Task
    {
		/// <summary>
		/// Selects the ending-specific achievement. NORMAL has no case in the switch, so a default
		/// victory gets only the settings-based unlocks.
		/// </summary>
		enum VICTORY_TYPE
		{
			NORMAL,
			VIDEX,
			SCAEVOLA
		}

        public TaskExploEndingVictory()
        {
        }

        public override IEnumerator Execute()
        {
            FmodConfig.StopMusic(3f);
            DungeonManager.Clean();
            // Starts true and is cleared by the first unfinished mission. An empty list leaves it
            // true, and a null list makes it false.
            bool isScaevolaVictory = true;
            if (AssetLibrary.Get<StoryLibrary>().scaevolaMissions != null)
            {
                foreach (var mission in AssetLibrary.Get<StoryLibrary>().scaevolaMissions)
                {
                    if (!SaveManager.Get().dataArk.story.IsMissionDone(mission))
                    {
                        isScaevolaVictory = false;
                        break;
                    }
                }
            }
            else
            {
                isScaevolaVictory = false;
            }
            // Scaevola is tested first, so a save with both mission lists complete gets the
            // Scaevola ending, not Videx.
            if (isScaevolaVictory)
            {
                Platform.Get().AnalyticsGameOver("victory_scaevola");
                CheckVictoryAchievements(VICTORY_TYPE.SCAEVOLA);
                AppendStep(new StepUILoadingGoToEndingVictoryScaevola());
                yield break;
            }
            bool isVidexVictory = true;
            if (AssetLibrary.Get<StoryLibrary>().videxMissions != null)
            {
                foreach (var mission in AssetLibrary.Get<StoryLibrary>().videxMissions)
                {
                    if (!SaveManager.Get().dataArk.story.IsMissionDone(mission))
                    {
                        isVidexVictory = false;
                        break;
                    }
                }
            }
            else
            {
                isVidexVictory = false;
            }
            if (isVidexVictory)
            {
                Platform.Get().AnalyticsGameOver("victory_videx");
                CheckVictoryAchievements(VICTORY_TYPE.VIDEX);
                AppendStep(new StepUILoadingGoToEndingVictoryVidex());
                yield break;
            }
            Platform.Get().AnalyticsGameOver("victory_default");
            CheckVictoryAchievements(VICTORY_TYPE.NORMAL);
            AppendStep(new StepUILoadingGoToEndingVictory());
        }

        /// <summary>
        /// Appends unlock steps to the task rather than unlocking directly, and every caller runs
        /// it before appending its loading step. Difficulty is tested twice: IMPOSSIBLE adds
        /// ACH_BASE_25 and ACH_BASE_26, HARD adds only ACH_BASE_25, and any other difficulty adds
        /// neither.
        /// </summary>
        void CheckVictoryAchievements(VICTORY_TYPE type)
        {
            switch (type)
            {
                case VICTORY_TYPE.VIDEX:
                    AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_23));
                    break;
                case VICTORY_TYPE.SCAEVOLA:
                    AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_24));
                    break;
            }
            if (SaveManager.Get().dataArk.Settings.StartDifficulty == GameplayConfig.DIFFICULTY.IMPOSSIBLE)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_25));
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_26));
            }
            if (SaveManager.Get().dataArk.Settings.StartDifficulty == GameplayConfig.DIFFICULTY.HARD)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_25));
            }
            // Only a value of exactly 2 qualifies; any other count adds no step.
            if (SaveManager.Get().dataArk.Settings.StartAvailableWeapon == 2)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_29));
            }
            if (!SaveManager.Get().dataArk.Settings.StartAoeWeapon)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_30));
            }
            // Zero and negative starting values both count. For example, StartCanticle of 0 or -1
            // queues ACH_BASE_32.
            if (SaveManager.Get().dataArk.Settings.StartBlackstoneStart <= 0)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_31));
            }
            if (SaveManager.Get().dataArk.Settings.StartCanticle <= 0)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_32));
            }
            if (SaveManager.Get().dataArk.Settings.IronmanMod)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_33));
            }
            if (SaveManager.Get().dataArk.Settings.Permadeath)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_34));
            }
            // Needs both the DLC owned on the platform and the HeretekDlc setting turned on for
            // this save.
            if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) && SaveManager.Get().dataArk.Settings.HeretekDlc)
            {
                AppendStep(new StepUnlockAchievement(AchievementConfig.ACH_BASE_35));
            }
        }
    }
}
