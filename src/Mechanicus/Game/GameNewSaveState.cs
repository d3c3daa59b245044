/*
 * Starts a new campaign. Data collects the options chosen for a run and reports which of them
 * would block achievements. NewGame creates a fresh save through SaveManager and copies each
 * option into its settings. It then fills the save with the default resources, canticles,
 * techpriests, blueprints, troops and ship skills taken from GameConfig. In ironman mode it also
 * writes the save to disk straight away.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.TimeManager;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Game
{
    public static class GameNewSaveState
    {
        /// <summary>
        /// Options for a new run, with defaults that keep achievements available; NewGame reads its
        /// values once and copies them into the save.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// NewGame does not read these start fields; it fills the save's Start settings from
            /// difficulty, availableWeapon, aoeWeapon, blackstoneStart and canticle below.
            /// </summary>
            public GameplayConfig.DIFFICULTY startDifficulty = GameplayConfig.DIFFICULTY.NORMAL;
            public int startAvailableWeapon = 0;
            public bool startAoeWeapon = false;
            public int startBlackstoneStart = 0;
            public int startCanticle = 0;

            /// <summary>
            /// Each read builds a new instance, so a caller can change the result without affecting
            /// anyone else's copy.
            /// </summary>
            public static Data Default
            {
                get { return new Data();}
            }

            public bool skipTutorial = false;

            public bool ironmanMod = false;
            public bool permadeath = false;
            public bool heretekDlc = false;
            public bool awakening = true;
            public int awakeningRoom = 2;
            public int awakeningTurn = 1;
            public int tpLife = 0;
            public int extraNecron = 0;
            public int necronLife = 0;
            public int extraFight = 0;
            public int extraMovement = 1;
            public int discipline = 0;
            public bool skillCooldown = false;
            public bool techWeaponOne = false;
            public bool enhancedExploration = false;
            public bool narrativeEvent = true;
            public bool glyphEvent = true;
            public int availableWeapon = 0;
            public bool aoeWeapon = true;
            public int blackstoneStart = 300;
            public int blackstoneModifier = 0;
            public int canticle = 3;

            public GameplayConfig.DIFFICULTY difficulty = GameplayConfig.DIFFICULTY.NORMAL;

            public bool AwakeningAchievementDisabled()
            {
                bool value = true;
                // Same as !awakening: turning awakening off blocks achievements.
                return awakening == value ? false : true;
            }

            public bool AwakeningRoomAchievementDisabled()
            {
                // The default is 2, so any value below it blocks achievements; for example 1
                // returns true.
                return awakeningRoom < 2;
            }

            public bool AwakeningTurnAchievementDisabled()
			{
                return awakeningTurn < 1;
            }

            public bool TpLifeAchievementDisabled()
            {
                // Any techpriest life bonus above the default 0 blocks achievements.
                return tpLife > 0;
            }

            public bool ExtraNecronAchievementDisabled()
            {
                // This check and the next two block achievements only for values below 0, so
                // raising them from 0 keeps achievements available.
                return extraNecron < 0;
            }

            public bool NecronLifeAchievementDisabled()
            {
                return necronLife < 0;
            }

            public bool ExtraFightAchievementDisabled()
            {
                return extraFight < 0;
            }

            public bool NarrativeEventAchievementDisabled()
            {
                bool value = true;
                return narrativeEvent == value ? false : true;
            }

            public bool GlyphEventAchievementDisabled()
            {
                bool value = true;
                return glyphEvent == value ? false : true;
            }

            public bool BlackstoneStartAchievementDisabled()
            {
                // The default start is 300, so 301 or more blocks achievements, while 300 or less
                // does not.
                return blackstoneStart > 300;
            }

            public bool BlackstoneModifierAchievementDisabled()
            {
                return blackstoneModifier > 0;
            }

            public bool CanticleAchievementDisabled()
            {
                // More than the default 3 canticles blocks achievements.
                return canticle > 3;
            }

            /// <summary>
            /// The Unlockable checks below mark harder-than-default choices; AchievementsDisabled
            /// does not consult them.
            /// </summary>
            public bool MeleeWeaponOnlyAchievementUnlockable()
            {
                return availableWeapon == 2;
            }

            public bool AoeWeaponDisabledAchievementUnlockable()
            {
                return !aoeWeapon;
            }

            public bool BlackstoneStartAchievementUnlockable()
            {
                // True only at 0 or below, which is the opposite end of the range from the check
                // at 300.
                return blackstoneStart <= 0;
            }

            public bool CanticleAchievementUnlockable()
            {
                return canticle <= 0;
            }

			/// <summary>
			/// Returns true as soon as any of the twelve Disabled checks above is true. With
			/// Default every check is false, so the result is false. With blackstoneStart = 400 the
			/// tenth check returns true. Options without a check, such as extraMovement,
			/// discipline, skillCooldown, difficulty or ironmanMod, never affect the result.
			/// </summary>
			public bool AchievementsDisabled()
			{
                if(AwakeningAchievementDisabled())
                    return true;

                if(AwakeningRoomAchievementDisabled())
                    return true;

                if(AwakeningTurnAchievementDisabled())
                    return true;

                if(TpLifeAchievementDisabled())
                    return true;

                if(ExtraNecronAchievementDisabled())
                    return true;

                if(NecronLifeAchievementDisabled())
                    return true;

                if(ExtraFightAchievementDisabled())
                    return true;

                if(NarrativeEventAchievementDisabled())
                    return true;

                if(GlyphEventAchievementDisabled())
                    return true;

                if(BlackstoneStartAchievementDisabled())
                    return true;

                if(BlackstoneModifierAchievementDisabled())
                    return true;

                if(CanticleAchievementDisabled())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Builds the new save from data. SaveManager.New must run before anything else so that
        /// every later SaveManager.Get() call writes into the save it has just set up.
        /// </summary>
        public static void NewGame(Data data)
        {
            SaveManager.New();

            // The Start settings take the same values as the live settings below, which records
            // the run's starting choices next to the values that can change later.
            SaveManager.Get().dataArk.Settings.StartDifficulty = data.difficulty;
            SaveManager.Get().dataArk.Settings.StartAvailableWeapon = data.availableWeapon;
            SaveManager.Get().dataArk.Settings.StartAoeWeapon = data.aoeWeapon;
            SaveManager.Get().dataArk.Settings.StartBlackstoneStart = data.blackstoneStart;
            SaveManager.Get().dataArk.Settings.StartCanticle = data.canticle;

            SaveManager.Get().dataArk.Settings.Difficulty = data.difficulty;
            SaveManager.Get().dataArk.Settings.IronmanMod = data.ironmanMod;
            SaveManager.Get().dataArk.Settings.Permadeath = data.permadeath;
            SaveManager.Get().dataArk.Settings.HeretekDlc = data.heretekDlc;

            // The remaining fields are copied one to one, so a new field added to Data also needs
            // its own line here to reach the save.
            SaveManager.Get().dataArk.Settings.Awakening = data.awakening;
            SaveManager.Get().dataArk.Settings.AwakeningRoom = data.awakeningRoom;
            SaveManager.Get().dataArk.Settings.AwakeningTurn = data.awakeningTurn;
            SaveManager.Get().dataArk.Settings.TpLife = data.tpLife;
            SaveManager.Get().dataArk.Settings.ExtraNecron = data.extraNecron;
            SaveManager.Get().dataArk.Settings.NecronLife = data.necronLife;
            SaveManager.Get().dataArk.Settings.ExtraFight = data.extraFight;
            SaveManager.Get().dataArk.Settings.ExtraMovement = data.extraMovement;
            SaveManager.Get().dataArk.Settings.Discipline = data.discipline;
            SaveManager.Get().dataArk.Settings.SkillCooldown = data.skillCooldown;
            SaveManager.Get().dataArk.Settings.TechWeaponOne = data.techWeaponOne;
            SaveManager.Get().dataArk.Settings.EnhancedExploration = data.enhancedExploration;
            SaveManager.Get().dataArk.Settings.NarrativeEvent = data.narrativeEvent;
            SaveManager.Get().dataArk.Settings.GlyphEvent = data.glyphEvent;
            SaveManager.Get().dataArk.Settings.AvailableWeapon = data.availableWeapon;
            SaveManager.Get().dataArk.Settings.AoeWeapon = data.aoeWeapon;
            SaveManager.Get().dataArk.Settings.BlackstoneStart = data.blackstoneStart;
            SaveManager.Get().dataArk.Settings.BlackstoneModifier = data.blackstoneModifier;
            SaveManager.Get().dataArk.Settings.Canticle = data.canticle;

            // These helpers read and fill the save that now exists, so they have to run after
            // SaveManager.New.
            InitResources();
            InitCanticles();
            InitTechpriestData();
            InitBlueprints();
            InitAvailableTroops();
            InitShipTechs();

            // In ironman mode the fresh save is written at once with the NORMAL save type; the
            // load outcome is not reported to the caller.
            if (SaveManager.Get().dataArk.Settings.IronmanMod)
            {
                SaveResult result;
                SaveManager.Save(SaveManager.Get(), SaveState.Data.TYPE.NORMAL, out result);
                if(result.state == SaveResult.STATE.FAIL) return;
            }
        }

        /// <summary>
        /// Sets the static resource counters in ArkMechanicusConfig and the save's story countdown
        /// to zero, so the static countdown value and the saved one start in step.
        /// </summary>
        static void InitResources()
        {
            ArkMechanicusConfig.ResourceDataOwned = 0;
            ArkMechanicusConfig.OverallNecronCountdown = 0;
            SaveManager.Get().dataArk.story.OverallNecronCountdown = 0;
        }

        static void InitCanticles()
        {
            // Clearing the list first means only the default canticles are owned and none appear
            // twice.
            SaveManager.Get().dataArk.canticles.owneds.Clear();

            foreach (var kv in GameConfig.DEFAULT_CANTICLES)
            {
                // Each entry's key and value are passed to the library's canticle config to build
                // the owned canticle.
                SaveManager.Get().dataArk.canticles.owneds.Add(AssetLibrary.Get<MechanicusLibrary>().canticleConfig.GetCanticle(kv.Key, kv.Value));
            }
        }

        /// <summary>
        /// Replaces the team with one TechpriestData for each default record returned by
        /// GameConfig, each built by EntityData.Create.
        /// </summary>
        static void InitTechpriestData()
        {
            SaveManager.Get().dataArk.team.techpriestsData.Clear();

            foreach (TechpriestDataBase data in GameConfig.GetDefaultTechpriests())
            {
                TechpriestData tpData = EntityData.Create(data) as TechpriestData;
                SaveManager.Get().dataArk.team.AddTechpriest(tpData);
            }
        }

        static void InitBlueprints()
        {
            // The save's blueprints are cleared first, and each default is then unlocked through
            // the library instead of being written into the save directly.
            SaveManager.Get().dataArk.tech.ClearBlueprints();

            foreach (Blueprint blueprint in GameConfig.GetDefaultBlueprints())
            {
                AssetLibrary.Get<MechanicusLibrary>().UnlockBlueprint(blueprint);
            }
        }

        /// <summary>
        /// Unlocks each default troop for the team, then sets the team to 4 techpriest slots and 2
        /// troop slots.
        /// </summary>
        static void InitAvailableTroops()
        {
            foreach (TroopBlueprint troop in GameConfig.GetDefaultTroops())
            {
                SaveManager.Get().dataArk.team.UnlockedTroop(troop);
            }
            
            SaveManager.Get().dataArk.team.nbTechpriestSlots = 4;
            SaveManager.Get().dataArk.team.nbTroopSlots = 2;
        }

        /// <summary>
        /// Adds each default ship skill to the save's tech data.
        /// </summary>
        static void InitShipTechs()
        {
            foreach (ShipSkill skill in GameConfig.GetDefaultShipSkills())
            {
                SaveManager.Get().dataArk.tech.AddShipSkill(skill);
            }
        }
    }
}
