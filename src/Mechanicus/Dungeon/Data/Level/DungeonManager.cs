using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Exploration scene controller. Its Awake publishes the scene's camera and map container
    /// through static members, and finds out whether the scene is a test; its Start runs the
    /// expedition. The mission state (map, players, squad, canticles, awakening, current event) is
    /// kept in static members by the tasks that run the expedition, until Clean ends it or the
    /// scene goes.
    /// </summary>
    public class DungeonManager : MonoBehaviour
    {
        /// <summary>
        /// NONE plays the campaign. DUNGEON runs the exploration from the DungeonTest of this
        /// object; ROOM runs a single battle from the RoomTest of a battle room.
        /// </summary>
        public enum TEST_MOD
        {
            NONE,
            DUNGEON,
            ROOM
        }

        /// <summary>
        /// The 3D side of the exploration scene: the camera rig the tasks move.
        /// </summary>
        [Serializable]
        public class Engine3D
        {
            public CameraContainer containerCamera;
        }

        #region STATIC

        /// <summary>
        /// Root object of the exploration scene.
        /// </summary>
        public static GameObject go;

        public static Engine3D engine3D;

        /// <summary>
        /// Parent of the rooms, corridors and events of the map.
        /// </summary>
        public static Transform mapContainer;

        public static TEST_MOD testMod = TEST_MOD.NONE;

        /// <summary>
        /// Set before the exploration scene loads when it must restore the saved expedition.
        /// </summary>
        public static bool isLoadingSave;

        public static Mission mission;

        public static int missionSeed;

        public static Map map;

        /// <summary>
        /// The player nodes of every side, once their init task has run.
        /// </summary>
        public static List<NodePlayer> players = new List<NodePlayer>();

        public static List<Canticle> canticles = new List<Canticle>();

        public static List<Canticle> canticlesUsed = new List<Canticle>();

        public static Cinematic cinematic;

        /// <summary>
        /// The event the squad is in, null between events.
        /// </summary>
        public static INodeDungeonEvent dungeonEvent;

        /// <summary>
        /// Dialog actions the current event runs once its fight is won; null when it has none.
        /// </summary>
        public static List<DungeonEventDialogAction> dungeonEventActionVictory;

        public static DungeonAwakeGauge dungeonAwakeGauge = new DungeonAwakeGauge();

        /// <summary>
        /// Entities of the deployment still to be spawned, with the data each was made from.
        /// </summary>
        private static Dictionary<IEntityMechanicus, EntityData> entitiesToSpawn = new Dictionary<IEntityMechanicus, EntityData>();

        /// <summary>
        /// The Mechanicus units of the expedition, in the order they joined it.
        /// </summary>
        private static List<INodePlayable> mechanicusPlayables = new List<INodePlayable>();

        /// <summary>
        /// Modifier gained at each alarm level: the first entry at LEVEL_1, the next at LEVEL_2.
        /// </summary>
        private static List<DungeonModifier> modifiers = new List<DungeonModifier>();

        #endregion

        #region SCENE

        [SerializeField]
        private Engine3D engine = new Engine3D();

        [SerializeField]
        private Transform container;

        private void Awake()
        {
            go = gameObject;
            engine3D = engine;
            mapContainer = container != null ? container : transform;

            // A battle room with a RoomTest wins over a DungeonTest: the room is what is tested.
            RoomTest roomTest = FindObjectOfType<RoomTest>();
            DungeonTest dungeonTest = GetComponent<DungeonTest>();
            if (roomTest != null && roomTest.enabled)
            {
                testMod = TEST_MOD.ROOM;
            }
            else if (dungeonTest != null && dungeonTest.enabled)
            {
                testMod = TEST_MOD.DUNGEON;
                dungeonTest.Apply();
            }
            else
            {
                testMod = TEST_MOD.NONE;
            }
        }

        /// <summary>
        /// The expedition starts once the scenes of the dungeon are loaded and this one is the
        /// active scene, where the units, rooms and events of the expedition are made: a test, a
        /// saved expedition or the mission of the deployment (TaskExploInitialize). The interface
        /// and battle configuration scenes are loaded beside this one when they are not yet.
        /// </summary>
        private IEnumerator Start()
        {
            if (!SceneManager.GetSceneByName(SceneConfig.DUNGEON_UI_SCENE_NAME).isLoaded)
            {
                SceneManager.LoadScene(SceneConfig.DUNGEON_UI_SCENE_NAME, LoadSceneMode.Additive);
            }

            if (!SceneManager.GetSceneByName(SceneConfig.BATTLE_CONFIG_SCENE_NAME).isLoaded)
            {
                SceneManager.LoadScene(SceneConfig.BATTLE_CONFIG_SCENE_NAME, LoadSceneMode.Additive);
            }

            while (SceneManager.GetActiveScene() != gameObject.scene)
            {
                yield return null;
            }

            BlackboxManager.StartCleanTask(new TaskExploInitialize());
        }

        private void OnDestroy()
        {
            // A newer exploration scene may already have published its own members.
            if (go == gameObject)
            {
                go = null;
                mapContainer = null;
                // The map, units and events of the expedition went with the scene: a reloaded
                // scene starts from the save, not from what this one left.
                Clean();
            }
        }

        #endregion

        #region PLAYERS

        /// <summary>
        /// The player node of the faction, or null before the players are initialized.
        /// </summary>
        public static NodePlayer GetPlayer(Faction.TYPE faction)
        {
            foreach (NodePlayer nodePlayer in players)
            {
                if (nodePlayer == null)
                {
                    continue;
                }

                Player player = nodePlayer.GetPlayer();
                if (player != null && player.Faction != null && player.Faction.type == faction)
                {
                    return nodePlayer;
                }
            }

            return null;
        }

        public static NodePlayer GetMechanicus()
        {
            return GetPlayer(Faction.TYPE.MECHANICUS);
        }

        public static NodePlayer GetNecron()
        {
            return GetPlayer(Faction.TYPE.NECRON);
        }

        public static NodePlayer GetXenarite()
        {
            return GetPlayer(Faction.TYPE.XENARITE);
        }

        /// <summary>
        /// Adding a player node twice keeps one entry.
        /// </summary>
        public static void AddPlayer(NodePlayer nodePlayer)
        {
            if (nodePlayer != null && !players.Contains(nodePlayer))
            {
                players.Add(nodePlayer);
            }
        }

        #endregion

        #region MECHANICUS

        /// <summary>
        /// Makes an entity for each data of the deployment; they are spawned by the exploration
        /// initialization. Data that makes no entity is skipped.
        /// </summary>
        public static void SetDeploymentEntitiesData(List<EntityData> entitiesData)
        {
            entitiesToSpawn = new Dictionary<IEntityMechanicus, EntityData>();
            if (entitiesData == null)
            {
                return;
            }

            foreach (EntityData entityData in entitiesData)
            {
                if (entityData == null)
                {
                    continue;
                }

                IEntityMechanicus entity = entityData.CreateEntity();
                if (entity != null)
                {
                    entitiesToSpawn[entity] = entityData;
                }
            }
        }

        public static Dictionary<IEntityMechanicus, EntityData> GetEntitiesToSpawn()
        {
            return new Dictionary<IEntityMechanicus, EntityData>(entitiesToSpawn);
        }

        /// <summary>
        /// Adds a unit to the squad of the expedition; adding it twice keeps one entry.
        /// </summary>
        public static void AddMechanicusPlayable(INodePlayable nodePlayable)
        {
            if (nodePlayable != null && !mechanicusPlayables.Contains(nodePlayable))
            {
                mechanicusPlayables.Add(nodePlayable);
            }
        }

        /// <summary>
        /// Every unit of the squad, dead or alive, in battle or not. Units whose object was
        /// destroyed are left out.
        /// </summary>
        public static List<INodePlayable> GetAllMechanicusPlayable()
        {
            List<INodePlayable> all = new List<INodePlayable>();
            foreach (INodePlayable nodePlayable in mechanicusPlayables)
            {
                if (IsPresent(nodePlayable))
                {
                    all.Add(nodePlayable);
                }
            }

            return all;
        }

        public static List<INodePlayable> GetAllMechanicusPlayableNotDead()
        {
            return GetAllMechanicusPlayable().FindAll(nodePlayable => !SearchAllConstraints.Dead(nodePlayable));
        }

        /// <summary>
        /// The living units deployed in the current battle; none outside a battle.
        /// </summary>
        public static List<INodePlayable> GetMechanicusPlayableInBattleNotDead()
        {
            return GetAllMechanicusPlayableNotDead().FindAll(IsInBattle);
        }

        /// <summary>
        /// The living troops left out of the current battle, as the reinforcements that can still
        /// be called into it.
        /// </summary>
        public static List<INodePlayable> GetTroopsNotInBattleNotDead()
        {
            return GetAllMechanicusPlayableNotDead().FindAll(nodePlayable => nodePlayable.IsTroop() && !IsInBattle(nodePlayable));
        }

        private static bool IsInBattle(INodePlayable nodePlayable)
        {
            return BattleManager.InBattle() && SearchAllConstraints.Active(nodePlayable);
        }

        private static bool IsPresent(INodePlayable nodePlayable)
        {
            if (nodePlayable == null)
            {
                return false;
            }

            UnityEngine.Object unityObject = nodePlayable as UnityEngine.Object;
            return ReferenceEquals(unityObject, null) || unityObject != null;
        }

        #endregion

        #region MISSION

        /// <summary>
        /// The difficulty of the mission being played, DEFAULT without one.
        /// </summary>
        public static BattleManager.DIFFICULTY GetDifficulty()
        {
            return mission != null ? mission.GetDifficulty() : BattleManager.DIFFICULTY.DEFAULT;
        }

        /// <summary>
        /// The modifier gained when the alarm reached the level, or null.
        /// </summary>
        public static DungeonModifier GetDungeonModifier(AWAKE_LEVEL level)
        {
            int index = (int) level - 1;
            if (index < 0 || index >= modifiers.Count)
            {
                return null;
            }

            return modifiers[index];
        }

        /// <summary>
        /// The active modifiers, from the first level reached.
        /// </summary>
        public static List<DungeonModifier> GetModifiers()
        {
            return modifiers.FindAll(modifier => modifier != null);
        }

        /// <summary>
        /// Restores the modifiers of a save, in the order GetModifiers gave them.
        /// </summary>
        public static void SetDungeonModifiers(List<DungeonModifier> dungeonModifiers)
        {
            modifiers = dungeonModifiers != null ? new List<DungeonModifier>(dungeonModifiers) : new List<DungeonModifier>();
        }

        /// <summary>
        /// Records the modifier of the alarm level; LEVEL_0, or a level already past the list,
        /// adds it after the others.
        /// </summary>
        public static void AddDungeonModifier(DungeonModifier modifier, AWAKE_LEVEL level = AWAKE_LEVEL.LEVEL_0)
        {
            if (modifier == null)
            {
                return;
            }

            int index = (int) level - 1;
            if (index >= 0 && index < modifiers.Count)
            {
                modifiers[index] = modifier;
            }
            else
            {
                modifiers.Add(modifier);
            }
        }

        #endregion

        /// <summary>
        /// Ends the expedition: the mission state is forgotten, as are the objects found through
        /// the search containers. The scene members and the save request stay.
        /// </summary>
        public static void Clean()
        {
            mission = null;
            missionSeed = 0;
            map = null;
            players = new List<NodePlayer>();
            canticles = new List<Canticle>();
            canticlesUsed = new List<Canticle>();
            cinematic = null;
            dungeonEvent = null;
            dungeonEventActionVictory = null;
            dungeonAwakeGauge = new DungeonAwakeGauge();
            entitiesToSpawn = new Dictionary<IEntityMechanicus, EntityData>();
            mechanicusPlayables = new List<INodePlayable>();
            modifiers = new List<DungeonModifier>();
            testMod = TEST_MOD.NONE;
            Search.Clear();
        }
    }
}
