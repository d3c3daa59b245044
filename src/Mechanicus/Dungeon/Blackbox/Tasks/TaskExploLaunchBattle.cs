/*
 * Moves from exploration into a battle room. It stops the exploration music, hides the UI, plays
 * the battle-start post-FX except on Heretek DLC missions, and shows the loading screen. It then
 * loads the room scene additively and waits for the sceneLoaded callback to find the Room and
 * apply the template. In ROOM test mode it applies the template to the existing BattleManager.room
 * instead. It finishes with either the custom end coroutine or TaskBattleLaunch.
 */
using System;
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploLaunchBattle : Task
    {
        private readonly Mission                              mission;
        private readonly RoomData                             roomData;
        private readonly RoomTemplateData.TEMPLATE            template;
        private readonly AreaSpawnDataMb.START_POSITION       startPosition;
        /// <summary>
        /// Room component found by OnSceneLoaded; it stays null when no root object carries one,
        /// and that null is then handed to BattleManager.room.
        /// </summary>
        private          Room                                 room;
        /// <summary>
        /// Set by OnSceneLoaded so the WaitUntil in Execute can resume.
        /// </summary>
        private          bool                                 isEnded;
        /// <summary>
        /// When set, it replaces the default hand-off to TaskBattleLaunch once loading ends.
        /// </summary>
        private          Func<IEnumerator>                    onCustomEnd;

        public TaskExploLaunchBattle(Mission mission, RoomData roomData, RoomTemplateData.TEMPLATE template, AreaSpawnDataMb.START_POSITION startPosition = AreaSpawnDataMb.START_POSITION.START_POSITION_1, Func<IEnumerator> onCustomEnd = null)
        {
            this.mission       = mission;
            this.roomData      = roomData;
            this.template      = template;
            this.startPosition = startPosition;
            this.onCustomEnd   = onCustomEnd;
        }

        public override IEnumerator Execute()
        {
            AssetLibrary.Get<SoundLibrary>().StopExploMusic();

            AddAction(new ActionUIHide());

            if (!IsDlcHeretek())
            {
                AppendStep(new StepUIPostFXMatrix(AssetLibrary.Get<UIDungeonLibrary>().matPostFXBattleStart, 2f));
            }

            AppendStep(new StepUILoadingShow());
            // The hide, post-FX and loading steps finish before the exploration view is hidden and
            // the scene load starts.
            yield return WaitUntilTimelineEmpty.Default;

            AddAction(new ActionExploHide());

            if (DungeonManager.testMod != DungeonManager.TEST_MOD.ROOM)
            {
                // The handler is attached before LoadScene and removed only after the wait; it
                // runs for whatever scene loads first, and that first call ends the wait.
                SceneManager.sceneLoaded += OnSceneLoaded;
                SceneManager.LoadScene(roomData.GetSceneName(), LoadSceneMode.Additive);

                yield return new WaitUntil(() => isEnded);

                // Making the battle scene active means objects Unity creates from now on go into
                // it, and its lighting settings apply.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(roomData.GetSceneName()));

                SceneManager.sceneLoaded -= OnSceneLoaded;

                BattleManager.room = room;
            }
            else
            {
                // In ROOM test mode the DLC template path is chosen by the room's ARKMECHANICUS
                // tileset, not by the mission.
                if (BattleManager.room.tileset == Room.TILESET.ARKMECHANICUS)
                {
                    BattleManager.room.SetTemplateDlc(template, startPosition);
                }
                else
                {
                    BattleManager.room.SetTemplate(template);
                }
            }

            // One frame passes before the battle starts or the custom end runs.
            yield return new CustomWaitForNextFrame();

            if (onCustomEnd != null)
            {
                // The custom coroutine runs in place of TaskBattleLaunch, and the yield break
                // keeps the two from both happening.
                yield return onCustomEnd();
                yield break;
            }

            BlackboxManager.StartCleanTask(new TaskBattleLaunch());
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            // Takes the first root object carrying a Room and applies the template, with the start
            // position on Heretek DLC missions.
            for (int i = 0; i < scene.GetRootGameObjects().Length; ++i)
            {
                GameObject go = scene.GetRootGameObjects()[i];

                room = go.GetComponent<Room>();
                if (room == null)
                {
                    continue;
                }

                if (IsDlcHeretek())
                {
                    room.SetTemplateDlc(template, startPosition);
                }
                else
                {
                    room.SetTemplate(template);
                }

                break;
            }

            isEnded = true;
        }

        /// <summary>
        /// Renvoie vrai si c'est l'extension HERETEK.
        /// </summary>
        /// <returns></returns>
        private bool IsDlcHeretek()
        {
            // With no mission the room is treated as not DLC, so the standard template and the
            // post-FX are used.
            if (mission == null)
            {
                return false;
            }

            return mission.IsMissionDlcHeretek();
        }
    }
}
