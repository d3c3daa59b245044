/*
 * Holds story-campaign progress for one save: tutorial popup flags, a global Necron countdown with
 * a lagging "virtual" copy, pending and finished missions, unlocked sectors and glyph counts.
 * SetDefaultValues builds a new-game state, and DataLoaded fills in two tutorial states that can
 * be null after loading. AddMissionDone moves a mission from pending to done, raises the global
 * countdown and then calls UpdateMissionsState, which rebuilds pendingMissions by running
 * IsMissionAvailable on every configured mission. The sector and reward queries read
 * pendingMissions, so they reflect the last rebuild. Several members read
 * SaveManager.Get().dataArk.Settings, so that save must exist before they run.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Utils;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace Mechanicus.Saves
{
    /// <summary>
    /// Derives from SaveData and overrides its SetDefaultValues and DataLoaded hooks; the mission
    /// and glyph members assume the collections those hooks create are non-null.
    /// </summary>
    public class SaveDataArkMechanicusStory : SaveData
    {
        /// <summary>
        /// Set to true only by EndIntroTutorial (directly or through SkipTutorial) and reset by
        /// SetDefaultValues.
        /// </summary>
        [SerializeField]
        private bool tutorialIntroEnded = false;
        /// <summary>
        /// Set by EndBackFromTutorial, which also forces a subset of the exploration and battle
        /// popups to ended.
        /// </summary>
        [SerializeField]
        private bool tutorialBackEnded = false;

        // Tutorial chain
        public TutorialState tutoHubActionsAwakening;
        public TutorialState tutoHubMissions;
        public TutorialState tutoHubDeployment;
        public TutorialState tutoHubTechWeapons;
        public TutorialState tutoHubTechBackpack;
        public TutorialState tutoHubTechTroops;
        public TutorialState tutoHubTechShip;
        public TutorialState tutoHubTechCanticle;
        public TutorialState tutoHubTeam;
        public TutorialState tutoHubCustomization;
        public TutorialState tutoHubSkills;
        public TutorialState tutoHubLevelUp;
        public TutorialState tutoHubSkillsMulti;
        public TutorialState tutoHubEquipItem;

        /// <summary>
        /// Exploration popups; tutoExploExplained is also given a default in DataLoaded when it
        /// loads as null.
        /// </summary>
        public TutorialState tutoExploBegin;
        public TutorialState tutoExploFirstRoom;
        public TutorialState tutoExploEndFirstEvent;
        public TutorialState tutoExploRoomFight;
        public TutorialState tutoExploRoomObjective;
        public TutorialState tutoExploAwakeIncrease;
        public TutorialState tutoExploEndEventFight;
        public TutorialState tutoExploExplained;

        /// <summary>
        /// Battle popups; tutoBattleNoosphereView is also given a default in DataLoaded when it
        /// loads as null.
        /// </summary>
        public TutorialState tutoBattleBegin;
        public TutorialState tutoBattleCollectArchive;
        public TutorialState tutoBattleEndTurnDelay;
        public TutorialState tutoBattleServitorHit;
        public TutorialState tutoBattleSelectWeaponAllOutOfRange;
        public TutorialState tutoBattleSelectServoskull;
        public TutorialState tutoBattleNecronRevealLife;
        public TutorialState tutoBattleSelectMoveCognition;
        public TutorialState tutoBattleDamageUnknown;
        public TutorialState tutoBattleKillCritical;
        public TutorialState tutoBattleKillReanimate;
        public TutorialState tutoBattleDesintegrate;
        public TutorialState tutoBattleBeginTurnTP;
        public TutorialState tutoBattleBeginTurnCanUseSkillCognition;
        public TutorialState tutoBattleDataAcquisition;
        public TutorialState tutoBattleDeployment;
        public TutorialState tutoBattleCanticle;
        public TutorialState tutoBattleBeginTurnTroop;
        public TutorialState tutoBattleAggroInMelee;
        public TutorialState tutoBattleOpportunityNecronMove;
        public TutorialState tutoBattleMachineSpirit;
        public TutorialState tutoBattleReinforcement;
        public TutorialState tutoBattleCognitionGauge;
        public TutorialState tutoBattleNoMoreActions;
        public TutorialState tutoBattleBossExplo;
        public TutorialState tutoBattleServitorDie;
        public TutorialState tutoBattleNoosphereView;

        /// <summary>
        /// Backing field of OverallNecronCountdown; SetDefaultValues writes it directly, bypassing
        /// the clamping setter and its SaveManager lookup.
        /// </summary>
        [SerializeField]
        private int overallNecronCountdown;
        /// <summary>
        /// Null means "not set yet": the VirtualOverallNecronCountdown getter then copies the real
        /// countdown into it once and keeps that value until it is assigned again.
        /// </summary>
        [SerializeField]
        private int? virtualOverallNecronCountdown;

        //missions
        [SerializeField]
        private List<MissionData> pendingMissions;
        [SerializeField]
        private List<MissionData> missionsDone;

        // Sectors
        [SerializeField]
        private List<SectorConfig> unlockedSectors;

        // Glyphs
        [SerializeField]
        private Dictionary<Glyph, int> glyphs;

        /// <summary>
        /// The setter dereferences SaveManager.Get().dataArk.Settings without null checks.
        /// </summary>
        public int OverallNecronCountdown
        {
            get { return overallNecronCountdown; }
            // In Awakening mode the value is clamped to 0..100; otherwise Mathf.Clamp(x, 0, x)
            // only lifts negatives to 0 and leaves no upper bound. Example: 150 stays 150 outside
            // Awakening and becomes 100 in it; -5 becomes 0 in both.
            set
            {
                overallNecronCountdown = value;
                if (SaveManager.Get().dataArk.Settings.Awakening)
                {
                    overallNecronCountdown = Mathf.Clamp(overallNecronCountdown, 0, 100);
                }
                else
                {
                    overallNecronCountdown = Mathf.Clamp(overallNecronCountdown, 0, overallNecronCountdown);
                }
            }
        }

        /// <summary>
        /// IsMissionAvailable tests mission requirements against this value, not the real
        /// countdown, so the two can diverge: with real 40 and virtual null the first read stores
        /// 40; if the real value later becomes 60, this still returns 40 until set.
        /// </summary>
        public int VirtualOverallNecronCountdown
        {
            get { return virtualOverallNecronCountdown ?? (virtualOverallNecronCountdown = OverallNecronCountdown).Value; }
            set { virtualOverallNecronCountdown = value; }
        }

        /// <summary>
        /// Always bounded to 0..100 whatever the mode, e.g. a stored 150 from non-Awakening mode
        /// yields 100.
        /// </summary>
        public int GetClampedOverallNecronCountdown()
        {
            int value = Mathf.Clamp(OverallNecronCountdown, 0, 100);
            return value;
        }

        #region Validation
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
        }


        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
        }
        #endregion

        /// <summary>
        /// Resets to a new-game state: both tutorial phases open, every popup not ended, countdown
        /// 0 and empty mission, sector and glyph collections.
        /// </summary>
        public override void SetDefaultValues()
        {
            tutorialIntroEnded = false;
            tutorialBackEnded = false;

            SetTutorialPopupValue(false);

            overallNecronCountdown = 0;
            // Syncing the virtual value here means it starts at 0 rather than being lazily copied
            // later from a different real value.
            virtualOverallNecronCountdown = overallNecronCountdown;
            missionsDone = new List<MissionData>();

            // Sectors
            unlockedSectors = new List<SectorConfig>();
            pendingMissions = new List<MissionData>();

            glyphs = new Dictionary<Glyph, int>();
        }

        /// <summary>
        /// Only these two states get a default, and they are created already ended, so a loaded
        /// save where they are null never shows those popups; every other tutorial field is kept as
        /// loaded.
        /// </summary>
        public override void DataLoaded()
        {
            if (tutoExploExplained == null)
                tutoExploExplained = new TutorialState(true);

            if (tutoBattleNoosphereView == null)
                tutoBattleNoosphereView = new TutorialState(true);
        }

        /// <summary>
        /// Replaces every TutorialState field with a fresh instance carrying the same isEnded
        /// value, so any code still holding a previous instance will not see the change.
        /// </summary>
        private void SetTutorialPopupValue(bool value)
        {
            this.tutoHubActionsAwakening = new TutorialState(value);
            this.tutoHubMissions = new TutorialState(value);
            this.tutoHubDeployment = new TutorialState(value);
            this.tutoHubTechWeapons = new TutorialState(value);
            this.tutoHubTechBackpack = new TutorialState(value);
            this.tutoHubTechTroops = new TutorialState(value);
            this.tutoHubTechShip = new TutorialState(value);
            this.tutoHubTechCanticle = new TutorialState(value);
            this.tutoHubTeam = new TutorialState(value);
            this.tutoHubCustomization = new TutorialState(value);
            this.tutoHubSkills = new TutorialState(value);
            this.tutoHubLevelUp = new TutorialState(value);
            this.tutoHubSkillsMulti = new TutorialState(value);
            this.tutoHubEquipItem = new TutorialState(value);

            this.tutoExploBegin = new TutorialState(value);
            this.tutoExploFirstRoom = new TutorialState(value);
            this.tutoExploEndFirstEvent = new TutorialState(value);
            this.tutoExploRoomFight = new TutorialState(value);
            this.tutoExploRoomObjective = new TutorialState(value);
            this.tutoExploAwakeIncrease = new TutorialState(value);
            this.tutoExploEndEventFight = new TutorialState(value);

            this.tutoBattleBegin = new TutorialState(value);
            this.tutoBattleCollectArchive = new TutorialState(value);
            this.tutoBattleEndTurnDelay = new TutorialState(value);
            this.tutoBattleServitorHit = new TutorialState(value);
            this.tutoBattleSelectWeaponAllOutOfRange = new TutorialState(value);
            this.tutoBattleSelectServoskull = new TutorialState(value);
            this.tutoBattleNecronRevealLife = new TutorialState(value);
            this.tutoBattleSelectMoveCognition = new TutorialState(value);
            this.tutoBattleDamageUnknown = new TutorialState(value);
            this.tutoBattleKillCritical = new TutorialState(value);
            this.tutoBattleKillReanimate = new TutorialState(value);
            this.tutoBattleDesintegrate = new TutorialState(value);
            this.tutoBattleBeginTurnTP = new TutorialState(value);
            this.tutoBattleBeginTurnCanUseSkillCognition = new TutorialState(value);
            this.tutoBattleDataAcquisition = new TutorialState(value);
            this.tutoBattleDeployment = new TutorialState(value);
            this.tutoBattleCanticle = new TutorialState(value);
            this.tutoBattleBeginTurnTroop = new TutorialState(value);
            this.tutoBattleAggroInMelee = new TutorialState(value);
            this.tutoBattleOpportunityNecronMove = new TutorialState(value);
            this.tutoBattleMachineSpirit = new TutorialState(value);
            this.tutoBattleReinforcement = new TutorialState(value);
            this.tutoBattleCognitionGauge = new TutorialState(value);
            this.tutoBattleNoMoreActions = new TutorialState(value);
            this.tutoBattleBossExplo = new TutorialState(value);

            this.tutoExploExplained = new TutorialState(value);

            this.tutoBattleServitorDie = new TutorialState(value);
            this.tutoBattleNoosphereView = new TutorialState(value);
        }

        /// <summary>
        /// Marks both tutorial phases and every popup ended, replaces the owned resource amount
        /// with the configured starting value and unlocks two fixed sectors. The
        /// SetTutorialPopupValue(true) call overwrites the states EndBackFromTutorial just created,
        /// so the end result covers all popups.
        /// </summary>
        public void SkipTutorial()
        {
            EndIntroTutorial();
            EndBackFromTutorial();

            SetTutorialPopupValue(true);

            ArkMechanicusConfig.ResourceDataOwned = GameplayConfig.GetBlackstoneStart();
            // AddUnlockedSector does not check for duplicates, so calling SkipTutorial twice lists
            // these sectors twice.
            AddUnlockedSector(AssetLibrary.Get<MechanicusLibrary>().agrolekhSector);
            AddUnlockedSector(AssetLibrary.Get<MechanicusLibrary>().ekropisSector);
        }

        public void EndIntroTutorial()
        {
            this.tutorialIntroEnded = true;
        }

        /// <summary>
        /// Only the six popups below are forced to ended; all others keep their current state.
        /// </summary>
        public void EndBackFromTutorial()
        {
            this.tutorialBackEnded = true;

            // end tuto explo
            this.tutoExploRoomObjective = new TutorialState(true);
            this.tutoExploBegin = new TutorialState(true);
            this.tutoExploFirstRoom = new TutorialState(true);
            this.tutoExploEndFirstEvent = new TutorialState(true);

            this.tutoBattleBossExplo = new TutorialState(true);
            this.tutoExploExplained = new TutorialState(true);
        }

        public bool IsIntroTutorialEnded()
        {
            return this.tutorialIntroEnded;
        }

        public bool IsBackFromTutorialEnded()
        {
            return this.tutorialBackEnded;
        }

        /// <summary>
        /// When the list is null a new empty list is returned, so anything added to that result is
        /// not kept; otherwise the live stored list is returned.
        /// </summary>
        public List<MissionData> GetMissionsDone()
        {
            if (missionsDone == null)
                return new List<MissionData>();

            return missionsDone;
        }

        /// <summary>
        /// Only an entry in SUCCESS state counts; a finished entry in another state returns false,
        /// unlike IsMissionAvailable, which hides a mission for any finished entry.
        /// </summary>
        public bool IsMissionDone(Mission mission)
        {
            foreach (MissionData missionData in GetMissionsDone())
            {
                if (mission == missionData.mission)
                    if (missionData.state == MissionData.MISSION_STATE.SUCCESS)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Requires pendingMissions and missionsDone to be non-null. There is no duplicate check,
        /// so the same mission can be recorded twice.
        /// </summary>
        public void AddMissionDone(Deployment deployment, Mission mission, MissionData.MISSION_STATE state)
        {
            // Get data from pending missions to have the same data in missionsDone
            int index = pendingMissions.FindIndex((MissionData md) => { return md.mission == mission; });
            MissionData missionData;
            // Reusing the pending entry keeps whatever was stored on it while pending, such as its
            // reward lists and awake gauge.
            if (index >= 0)
            {
                missionData = pendingMissions[index];
                pendingMissions.RemoveAt(index);
            }
            else
            {
                missionData = new MissionData(mission, state);
            }

            // The state is overwritten in both branches, so a reused pending entry leaves PENDING
            // here.
            missionData.state = state;
            missionsDone.Add(missionData);

            // The deployment's alarm level is cast to int and added to the global countdown before
            // the recompute below, so the recompute runs against the updated countdown. The
            // mission is already in missionsDone at that point, so IsMissionAvailable rejects it
            // and it is not re-added to pending.
            ArkMechanicusConfig.AddOverallNecronCountdown((int)deployment.awakeGauge.GetCurrentAlarmLevel());
            UpdateMissionsState();
        }

        /// <summary>
        /// Checks run in order and most return false at the first rule that blocks: null save or
        /// settings, the Awakening cap, already done, countdown too low, a required mission not
        /// done, and a sector boss with fewer than three finished missions in its tileset.
        /// </summary>
        public bool IsMissionAvailable(Mission mission)
        {
            if (mission == null || SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null)
            {
                return false;
            }

            bool isAvailable = true;

            // In Awakening mode at 100 or more only lordSzaregonMission stays available; if
            // StoryLibrary is null this check is skipped rather than blocking.
            if (SaveManager.Get().dataArk.Settings.Awakening && OverallNecronCountdown  >= 100
                && AssetLibrary.Get<StoryLibrary>() != null && mission != AssetLibrary.Get<StoryLibrary>().lordSzaregonMission)
            {
                // Stop showing available missions in direct mode when countdown is at 100%
                return false;
            }

            // Any finished entry counts here, including failures, so a failed mission is never
            // offered again.
            if (GetMissionsDone().Find(d => d != null ? d.mission == mission : false) != null)
            {
                // If the mission is done, we don't display it
                return false;
            }

            // Example: a requirement of 30 with a virtual countdown of 25 hides the mission even
            // if the real countdown has since reached 30.
            if (VirtualOverallNecronCountdown < mission.necronAwakeningRequirement)
            {
                // the necron countdown is too low to trigger this mission, we don't display it 
                return false;
            }

            if (mission.requiredMissions != null)
            {
                foreach (Mission mRequired in mission.requiredMissions)
                {
                    // if a mission is required but not done, we don't display it
                    MissionData mdRequired = GetMissionsDone().Find(d => d != null ? d.mission == mRequired : false);
                    // A required mission counts as done whatever state it was recorded with.
                    if (mdRequired == null)
                    {
                        return false;
                    }
                }
            }

            if (mission.additionalRequirements != null)
            {
                foreach (MissionRequirement req in mission.additionalRequirements)
                {
                    if (req == null)
                        continue;
                    // Combined with &= instead of returning early, so every non-null requirement
                    // is evaluated even after one fails; each receives this save to inspect.
                    isAvailable &= req.IsRequirementMet(mission, this);
                }
            }

            // GetNbMissions counts finished entries of any state, so a boss in a tileset with two
            // finished missions stays hidden and appears after the third.
            if (mission.isSectorBoss && mission.tileset != Room.TILESET.SZAREGON
                && GetNbMissions(mission.tileset) < 3)
            {
                // if the mission is a sector boss, it is not SZAREGON and we did not finish 3 lvls in the sector we don't display it
                return false;
            }

            

            return isAvailable;
        }

        /// <summary>
        /// Skips null entries and entries without a mission, and counts failures as well as
        /// successes.
        /// </summary>
        public int GetNbMissions(Room.TILESET tileset)
        {
            int nbMissions = 0;
            foreach (MissionData md in GetMissionsDone())
            {
                if (md == null || md.mission == null)
                    continue;

                if (md.mission.tileset == tileset)
                {
                    nbMissions++;
                }
            }

            return nbMissions;
        }

        /// <summary>
        /// Sums the int-cast alarm level of each finished mission in the tileset without clamping,
        /// e.g. levels 40 and 70 give 110. Unlike GetNbMissions it does not skip null entries.
        /// </summary>
        public int GetBossAwakeningPercentComplete(Room.TILESET tileset)
        {
            int percent = 0;
            foreach(MissionData md in GetMissionsDone())
            {
                if (md.mission.tileset == tileset)
                {
                    percent += (int)md.awakeGauge.GetCurrentAlarmLevel();
                }
            }
            return percent;
        }

        /// <summary>
        /// For each configured mission, an available one gains a PENDING entry if it has none, and
        /// an unavailable one loses its pending entry. Pending entries for missions outside the
        /// configured list are left alone.
        /// </summary>
        public void UpdateMissionsState(bool incrementGauge = false)
        {
            foreach(Mission mission in GameConfig.GetMissionConfig().GetAllAvailableMissions())
            {
                if (IsMissionAvailable(mission))
                {
                    MissionData mdSaved = pendingMissions.Find((MissionData md) => { return md.mission == mission; });
                    if(mdSaved == null)
                    {
                        mdSaved = new MissionData(mission, MissionData.MISSION_STATE.PENDING);
                        pendingMissions.Add(mdSaved);
                    }
                    else if (incrementGauge)
                    {
                        // Only entries that already existed are raised; UnityEngine.Random.Range
                        // with int bounds excludes the upper bound, so the gauge grows by 1, 2 or
                        // 3.
                        mdSaved.awakeGauge.IncreaseAwakeValue(UnityEngine.Random.Range(1, 4));
                    }
                }
                else
                {
                    MissionData mdSaved = pendingMissions.Find((MissionData md) => { return md.mission == mission; });
                    if (mdSaved != null)
                    {
                        pendingMissions.Remove(mdSaved);
                    }
                }
            }

            pendingMissions.ForEach(m => { });
        }

        /// <summary>
        /// Returns a new list of pending entries whose mission giver is the given character; null
        /// entries and entries without a mission are excluded.
        /// </summary>
        public List<MissionData> GetAvailableMissionsForCharacter(Character character)
        {
            return pendingMissions.FindAll((MissionData md) => md != null && md.mission != null ? md.mission.missionGiver == character : false);
        }

        /// <summary>
        /// Collects the sector config for each pending mission's tileset, the HashSet drops
        /// repeats, then removes sectors already unlocked. Example: three pending missions in two
        /// tilesets, one of them unlocked, leave one sector.
        /// </summary>
        public IEnumerable<SectorConfig> GetSectorsToUnlock()
        {
            var uniques = new HashSet<SectorConfig>();

            if (pendingMissions == null)
                return uniques;

            foreach (MissionData pm in pendingMissions)
            {
                if (pm == null || pm.mission == null)
                    continue;

                uniques.Add(AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(pm.mission.tileset));
            }

            foreach (SectorConfig us in unlockedSectors)
            {
                uniques.Remove(us);
            }

            return uniques;
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller change the saved state.
        /// </summary>
        public List<SectorConfig> GetUnlockedSectors()
        {
            return unlockedSectors;
        }

        /// <summary>
        /// Returns the live list; UpdateMissionsState and AddMissionDone modify it in place.
        /// </summary>
        public List<MissionData> GetPendingMissions()
        {
            return pendingMissions;
        }

        public void AddUnlockedSector(SectorConfig sector)
        {
            this.unlockedSectors.Add(sector);
        }

        /// <summary>
        /// Only pending missions are scanned, so a blueprint attached to a finished mission no
        /// longer counts as picked.
        /// </summary>
        public bool BlueprintAlreadyPicked(Blueprint blueprint)
        {
            foreach (MissionData md in pendingMissions)
            {
                if (md.blueprintRewards.Contains(blueprint))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same pending-only scan as BlueprintAlreadyPicked, over ship skill rewards.
        /// </summary>
        public bool ShipSkillAlreadyPicked(ShipSkill shipSkill)
        {
            foreach (MissionData md in pendingMissions)
            {
                if (md.shipSkillRewards.Contains(shipSkill))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same pending-only scan as BlueprintAlreadyPicked, over troop blueprint rewards.
        /// </summary>
        public bool TroopBlueprintAlreadyPicked(TroopBlueprint troopBlueprint)
        {
            foreach (MissionData md in pendingMissions)
            {
                if (md.troopBlueprintRewards.Contains(troopBlueprint))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An iterator: nothing is scanned until the result is enumerated, so it reflects
        /// pendingMissions at that moment. Only the first pending entry for the mission is used,
        /// and an unknown mission yields nothing.
        /// </summary>
        public IEnumerable<Blueprint> GetPendingMissionRewardBlueprints(Mission mission)
        {
            MissionData md = null;
            foreach(MissionData mdPending in pendingMissions)
            {
                if (mdPending.mission == mission)
                {
                    md = mdPending;
                    break;
                }
            }

            if (md == null)
                yield break;

            foreach (Blueprint blueprint in md.blueprintRewards)
                yield return blueprint;
        }

        /// <summary>
        /// Same deferred first-match lookup as GetPendingMissionRewardBlueprints, yielding ship
        /// skills.
        /// </summary>
        public IEnumerable<ShipSkill> GetPendingMissionRewardShipSkills(Mission mission)
        {
            MissionData md = null;
            foreach (MissionData mdPending in pendingMissions)
            {
                if (mdPending.mission == mission)
                {
                    md = mdPending;
                    break;
                }
            }

            if (md == null)
                yield break;

            foreach (ShipSkill shipSkill in md.shipSkillRewards)
                yield return shipSkill;
        }

        /// <summary>
        /// Same deferred first-match lookup as GetPendingMissionRewardBlueprints, yielding troop
        /// blueprints.
        /// </summary>
        public IEnumerable<TroopBlueprint> GetPendingMissionRewardTroopBlueprints(Mission mission)
        {
            MissionData md = null;
            foreach (MissionData mdPending in pendingMissions)
            {
                if (mdPending.mission == mission)
                {
                    md = mdPending;
                    break;
                }
            }

            if (md == null)
                yield break;

            foreach (TroopBlueprint troopBlueprint in md.troopBlueprintRewards)
                yield return troopBlueprint;
        }

        /// <summary>
        /// A null glyph is ignored; otherwise the first call stores 1 and each later call adds 1.
        /// Requires glyphs to be non-null.
        /// </summary>
        public void IncreaseGlyph(Glyph glyph)
        {
            if (glyph == null)
                return;

            if (glyphs.ContainsKey(glyph))
            {
                glyphs[glyph] = glyphs[glyph] + 1;
                return;
            }

            glyphs.Add(glyph, 1);
        }

        public int GetGlyphCount(Glyph glyph)
        {
            // Returns -1 for a null glyph, which is kept distinct from 0 for a glyph never
            // collected.
            if (glyph == null)
                return -1;

            if (glyphs.ContainsKey(glyph))
            {
                return glyphs[glyph];
            }

            return 0;
        }

        /// <summary>
        /// A reference type holding one flag, so a field can be null after loading, which is why
        /// DataLoaded checks two of them.
        /// </summary>
        public class TutorialState
        {
            public bool isEnded;

            public TutorialState(bool isEnded)
            {
                this.isEnded = isEnded;
            }
        }

    }
}
