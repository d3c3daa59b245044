using System;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A mission of the campaign: who gives it, when it is offered, where it takes place, what it
    /// asks and gives, and the dialogs played around it. The mission config lists every mission;
    /// the save refers to them through MissionData.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/Mission")]
    public class Mission : SerializedScriptableObject
    {
        //----------DESCRIPTION
        [BoxGroup("Description"), I2LocTermsPopup]
        public string missionName;
        [BoxGroup("Description"), I2LocTermsPopup]
        public string missionDescription;
        /// <summary>
        /// Said by the mission giver when the player opens the missions window.
        /// </summary>
        [BoxGroup("Description"), I2LocTermsPopup]
        public string introMessage;
        [BoxGroup("Description")]
        public Character missionGiver;
        [BoxGroup("Description")]
        public Room.TILESET tileset;
        /// <summary>
        /// Orientation of the marker of the mission on the hologram of the planet.
        /// </summary>
        [BoxGroup("Description")]
        public Vector3 coordinates;
        /// <summary>
        /// Turn of the planet that brings the mission in front of the hologram camera.
        /// </summary>
        [BoxGroup("Description")]
        public float angleY;

        //----------AVAILABILITY
        /// <summary>
        /// Overall awakening the campaign must reach before the mission is offered.
        /// </summary>
        [BoxGroup("Availability"), Range(0, 100)]
        public int necronAwakeningRequirement;
        [BoxGroup("Availability")]
        public List<Mission> requiredMissions = new List<Mission>();
        [BoxGroup("Availability")]
        public List<MissionRequirement> additionalRequirements = new List<MissionRequirement>();
        /// <summary>
        /// A sector boss is offered once three missions of its sector are finished (except in
        /// Szaregon).
        /// </summary>
        [BoxGroup("Availability")]
        public bool isSectorBoss;
        [BoxGroup("Availability")]
        public bool isTutorial;
        [BoxGroup("Availability"), SerializeField]
        private bool dlcHeretek;
        [BoxGroup("Availability")]
        public bool isLastDlcHeretekMission;

        //----------DUNGEON
        [BoxGroup("Dungeon")]
        public MissionObjective primaryObjective;
        [BoxGroup("Dungeon")]
        public List<MissionObjective> secondaryObjectives = new List<MissionObjective>();
        /// <summary>
        /// Narrative events placed on the map besides the objective ones.
        /// </summary>
        [BoxGroup("Dungeon")]
        public List<DungeonEvent> customEvents = new List<DungeonEvent>();
        [BoxGroup("Dungeon")]
        public int minAutoFights;
        [BoxGroup("Dungeon")]
        public bool limitExtraFight;
        [BoxGroup("Dungeon"), ShowIf("limitExtraFight")]
        public int extraFightMax;
        [BoxGroup("Dungeon")]
        public int minGlyphEvents;
        [BoxGroup("Dungeon")]
        public List<EntityDataBase.TYPE> availableNecrons = new List<EntityDataBase.TYPE>();
        /// <summary>
        /// A fixed seed gives the same dungeon on every run.
        /// </summary>
        [BoxGroup("Dungeon")]
        public bool overrideSeed;
        [BoxGroup("Dungeon"), ShowIf("overrideSeed")]
        public int seed;
        [BoxGroup("Dungeon")]
        public bool cantEvacuate;
        [BoxGroup("Dungeon")]
        public Cinematic cinematicPrefab;
        /// <summary>
        /// Battle room a Heretek mission is played in, without dungeon.
        /// </summary>
        [BoxGroup("Dungeon"), ShowIf("dlcHeretek")]
        public RoomData dlcHeretekRoomData;

        //----------DIALOGS
        [BoxGroup("Dialogs")]
        public List<StoryManager.StoryMessage> introDialog = new List<StoryManager.StoryMessage>();
        [BoxGroup("Dialogs")]
        public List<StoryManager.StoryMessage> mapDialog = new List<StoryManager.StoryMessage>();
        [BoxGroup("Dialogs")]
        public List<StoryManager.StoryMessage> successDialog = new List<StoryManager.StoryMessage>();
        [BoxGroup("Dialogs")]
        public List<StoryManager.StoryMessage> failDialog = new List<StoryManager.StoryMessage>();
        [BoxGroup("Dialogs"), I2LocTermsPopup]
        public string missionSuccess;
        [BoxGroup("Dialogs")]
        public bool missionSuccessHide;
        [BoxGroup("Dialogs"), I2LocTermsPopup]
        public string missionFail;
        [BoxGroup("Dialogs")]
        public bool missionFailHide;

        public bool IsMissionDlcHeretek()
        {
            return this.dlcHeretek;
        }

        /// <summary>
        /// The primary objective, then the secondary ones.
        /// </summary>
        public IEnumerable<MissionObjective> GetMissionObjectives()
        {
            if (this.primaryObjective != null)
            {
                yield return this.primaryObjective;
            }
            if (this.secondaryObjectives == null)
            {
                yield break;
            }
            foreach (MissionObjective objective in this.secondaryObjectives)
            {
                if (objective != null)
                {
                    yield return objective;
                }
            }
        }

        public IEnumerable<ObjectiveDungeon> GetObjectives()
        {
            foreach (MissionObjective missionObjective in GetMissionObjectives())
            {
                if (missionObjective.GetObjective() != null)
                {
                    yield return missionObjective.GetObjective();
                }
            }
        }

        /// <summary>
        /// The objective of the mission with the guid, or null.
        /// </summary>
        public Objective GetObjective(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return null;
            }
            return GetObjectives().FirstOrDefault(objective => objective.GetGuid() == guid);
        }

        /// <summary>
        /// The rewards of every objective.
        /// </summary>
        public IEnumerable<MissionReward> GetRewards()
        {
            foreach (MissionObjective missionObjective in GetMissionObjectives())
            {
                if (missionObjective.rewards == null)
                {
                    continue;
                }
                foreach (MissionReward reward in missionObjective.rewards)
                {
                    if (reward != null)
                    {
                        yield return reward;
                    }
                }
            }
        }

        public IEnumerable<EntityDataBase.TYPE> GetAvailableNecronTypes()
        {
            return this.availableNecrons ?? new List<EntityDataBase.TYPE>();
        }

        /// <summary>
        /// Fights the mission already places on the map: those of its objectives and its custom
        /// events.
        /// </summary>
        public int GetNbFights()
        {
            int nbFights = 0;
            foreach (MissionObjective missionObjective in GetMissionObjectives())
            {
                nbFights += missionObjective.GetEvents().Count(e => e != null && e.type == DungeonEvent.TYPE.FIGHT);
            }
            if (this.customEvents != null)
            {
                nbFights += this.customEvents.Count(e => e != null && e.type == DungeonEvent.TYPE.FIGHT);
            }
            return nbFights;
        }

        /// <summary>
        /// DEFAULT while the overall awakening sits less than one interval above the requirement of
        /// the mission, one step harder for each interval above it and one step easier for each
        /// interval below, from VERY_EASY to IMPOSSIBLE.
        /// </summary>
        public BattleManager.DIFFICULTY GetDifficulty()
        {
            int countdown = 0;
            if (SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.story != null)
            {
                countdown = SaveManager.Get().dataArk.story.GetClampedOverallNecronCountdown();
            }

            float interval = 10f;
            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library != null && library.gameplayConfig != null && library.gameplayConfig.overallAwakeningNecronIntervalMissionDifficulty > 0f)
            {
                interval = library.gameplayConfig.overallAwakeningNecronIntervalMissionDifficulty;
            }

            int steps = Mathf.FloorToInt((countdown - this.necronAwakeningRequirement) / interval);
            int difficulty = Mathf.Clamp((int) BattleManager.DIFFICULTY.DEFAULT + steps, (int) BattleManager.DIFFICULTY.VERY_EASY, (int) BattleManager.DIFFICULTY.IMPOSSIBLE);
            return (BattleManager.DIFFICULTY) difficulty;
        }
    }
}
