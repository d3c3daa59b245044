using System;
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level.Battles;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Battle scene controller. Its Awake publishes the scene's camera, grids and turn order
    /// through static members, so tasks reach the running battle without a reference; the room
    /// and battle data are set by the tasks that launch or load a battle.
    /// </summary>
    public class BattleManager : MonoBehaviour
    {
        /// <summary>
        /// Difficulty of a battle, from the easiest; DEFAULT is the middle one.
        /// </summary>
        public enum DIFFICULTY
        {
            VERY_EASY = 0,
            EASY = 1,
            MEDIUM = 2,
            DEFAULT = MEDIUM,
            HARD = 3,
            VERY_HARD = 4,
            IMPOSSIBLE = 5
        }

        /// <summary>
        /// Outcome of a battle, NONE until it starts.
        /// </summary>
        public enum STATE
        {
            NONE,
            IN_PROGRESS,
            VICTORY,
            DEFEAT
        }

        /// <summary>
        /// The 3D side of the battle scene: the camera rig the tasks move and shake.
        /// </summary>
        [Serializable]
        public class Engine3D
        {
            public CameraContainer containerCamera;
        }

        #region STATIC

        /// <summary>
        /// Root object of the battle scene; everything the battle spawns lives under it.
        /// </summary>
        public static GameObject go;

        public static Engine3D engine3D;

        public static Data.Grid.GridManager GridManager;

        public static TurnManager TurnManager;

        public static Room room;

        public static BattleData battleData;

        /// <summary>
        /// Unique ids of the room's nodes removed during the battle, so a load removes them again.
        /// </summary>
        public static List<Guid> despawnedNodesGuid = new List<Guid>();

        #endregion

        #region SCENE

        [SerializeField]
        private Engine3D engine = new Engine3D();

        [SerializeField]
        private Data.Grid.GridManager gridManager;

        [SerializeField]
        private TurnManager turnManager;

        private void Awake()
        {
            go = gameObject;
            engine3D = engine;
            GridManager = gridManager;
            TurnManager = turnManager;
            despawnedNodesGuid = new List<Guid>();
        }

        private void OnDestroy()
        {
            // A newer battle scene may already have published its own members.
            if (go == gameObject)
            {
                go = null;
                GridManager = null;
                TurnManager = null;
            }
        }

        #endregion

        /// <summary>
        /// True while a battle room is set, from its launch or load until the battle is left.
        /// </summary>
        public static bool InBattle()
        {
            return room != null;
        }

        /// <summary>
        /// Main objective of the room's template, or null without one.
        /// </summary>
        public static ObjectiveBattle GetObjective()
        {
            if (room == null || room.template == null || room.template.data == null || room.template.data.objectives == null)
            {
                return null;
            }

            foreach (ObjectiveBattle objective in room.template.data.objectives)
            {
                if (objective != null)
                {
                    return objective;
                }
            }

            return null;
        }

        /// <summary>
        /// Ends the battle scene's own state: the objects spawned under the battle root are
        /// destroyed and the despawn record is emptied. The room, battle data and camera stay set,
        /// since leaving the battle still reads them.
        /// </summary>
        public static void Clean()
        {
            if (go != null)
            {
                foreach (Transform child in go.transform)
                {
                    Destroy(child.gameObject);
                }
            }

            despawnedNodesGuid = new List<Guid>();
        }
    }
}
