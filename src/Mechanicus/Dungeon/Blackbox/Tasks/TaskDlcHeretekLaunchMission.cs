/*
 * Opens the heretek mission by loading the room's scene additively and preparing it as a cinematic
 * exploration view. OnSceneLoaded and Execute share the room and isEnded fields. Execute
 * subscribes, starts the load, and polls isEnded. The callback stores the first Room it finds and
 * raises the flag. Once loaded, the scene is made active and its Room becomes BattleManager.room.
 * Event nodes are rebuilt from the primary objective, and the cameras are swapped for the room's
 * cinematic one. Room templates are disabled, objectives are refreshed, and exploration is shown
 * in cinematic mode. Any map dialog plays before the first event is triggered.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskDlcHeretekLaunchMission : Task {
        // ##################################################################################################################
        private RoomData roomData;
        /// <summary>
        /// Stays null if no root object of the loaded scene carries a Room component.
        /// </summary>
        private Room room;
        /// <summary>
        /// Raised by OnSceneLoaded and polled by Execute; it is never reset.
        /// </summary>
        private bool isEnded;

        // ##################################################################################################################
        public TaskDlcHeretekLaunchMission(RoomData roomData) {
            this.roomData = roomData;
        }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            // Pending timeline steps finish before exploration is hidden and the load starts.
            yield return WaitUntilTimelineEmpty.Default;

            AddAction(new ActionExploHide());
            // Subscribing before LoadScene guarantees the callback is registered when Unity
            // reports the load.
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadScene(roomData.GetSceneName(), LoadSceneMode.Additive);
            // An additive LoadScene completes on a later frame, so the coroutine waits for the
            // callback instead of reading the scene immediately.
            yield return new WaitUntil(() => isEnded);

            // The active scene is where Unity places newly created GameObjects, so objects spawned
            // from here on go into the mission scene.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(roomData.GetSceneName()));
            // Unsubscribing stops later scene loads from overwriting room.
            SceneManager.sceneLoaded -= OnSceneLoaded;

            BattleManager.room = room;
            yield return new CustomWaitForNextFrame();

            // A fresh list replaces any previous one, so events from an earlier launch are
            // discarded.
            DungeonManager.GetMechanicus().data.dlcHeretekEvents = new List<INodeDungeonEvent>();

            foreach (DungeonEvent dungeonEvent in DungeonManager.mission.primaryObjective.GetEvents()) {
                // Each objective event is wrapped in a standalone node set up with a zero position
                // and null for the other setup arguments, rather than placed on a map room.
                INodeDungeonEvent nodeDungeonEvent = new DungeonEventSimple();
                nodeDungeonEvent.Setup(dungeonEvent, null, Vector2.zero, null);
                DungeonManager.GetMechanicus().data.dlcHeretekEvents.Add(nodeDungeonEvent);
            }

            // Both the exploration and battle cameras are turned off so that only the room's
            // cinematic camera renders.
            DungeonManager.engine3D.containerCamera.gameObject.SetActive(false);
            BattleManager.engine3D.containerCamera.gameObject.SetActive(false);
            BattleManager.room.dlcHeretekCinematicCamera.gameObject.SetActive(true);

            // Inactive children are included. TaskDlcHeretekStartBattle re-enables these same
            // templates when the battle begins.
            foreach (RoomTemplate roomTemplate in BattleManager.room.GetComponentsInChildren<RoomTemplate>(true)) {
                roomTemplate.gameObject.SetActive(false);
            }

            yield return Execute(new TaskDungeonObjectivesRefresh(DungeonManager.mission));
            // CinematicMode is set to 1 here and back to 0 by TaskDlcHeretekStartBattle.
            AppendStep(new StepShaderGlobalFloat("CinematicMode", 1f));
            AddAction(new ActionExploShow(true, BattleManager.room.transform.position).SetShowExploration(false));
            AppendStep(new StepUIContainerCommunHide());
            AppendStep(new StepUILoadingHide(2f));
            AppendStep(new StepGameContext(GameContext<Contexts.GameContextExplorationDlcHeretek>.Instance));
            // The 2.5 second wait outlasts the 2 second loading-hide step queued just above.
            yield return new CustomWaitForSeconds(2.5f);

            if (DungeonManager.mission.mapDialog.Count > 0) {
                AppendStep(new StepUIStoryMainShow(DungeonManager.mission.mapDialog));
                yield return WaitUntilTimelineEmpty.Default;
            }

            yield return Execute(new TaskDlcHeretekTriggerNextEvent());
        }

        // ##################################################################################################################
        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode) {
            // Scans root objects in order and stops at the first one with a Room; later roots are
            // ignored.
            for (int i = 0; i < scene.GetRootGameObjects().Length; i++) {
                room = scene.GetRootGameObjects()[i].GetComponent<Room>();
                if (room == null) continue;
                break;
            }

            // The flag is raised even when no Room was found, so Execute always resumes once any
            // scene finishes loading while subscribed.
            isEnded = true;
        }
    }
}
