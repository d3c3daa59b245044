/*
 * Ends an exploration mission in failure. It closes any running dungeon event and, unless the
 * mission hides its fail text, shows the fail dialog and waits for the player to confirm it. It
 * then resets the input and game context, plays any fail story dialog and raises OnMissionDefeat.
 * Finally it either returns to the Ark with a FAILED state or, for the Lord Szaregon mission,
 * starts the game-over ending.
 */
using ZenveVik.Inputs;
using Mechanicus.Config;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using System;
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Platform;
using ZenveVik.Utils.Fmod;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploDefeat : Task
    {
        /// <summary>
        /// Static, so subscribers hear about every defeat. The int is the count of canticles used
        /// this mission: if three were used, it passes 3.
        /// </summary>
        public static event Action<Mission, int> OnMissionDefeat;

        bool endMessageEnded;

        public TaskExploDefeat()
        {
        }

        public override IEnumerator Execute()
        {
            if (DungeonManager.dungeonEvent != null)
            {
                AddAction(new ActionINodeDungeonEventEnd(DungeonManager.dungeonEvent));
            }
            // This is the same confirm handshake as the victory task: the callback sets
            // endMessageEnded and WaitUntil polls it each frame.
            if (!DungeonManager.mission.missionFailHide)
            {
                AppendStep(new StepInputContext<InputContextExploEvent>());
                InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered += OnDialogEventEndActionTriggered;
                AppendStep(new StepUIDungeonEventEndShow());
                AppendStep(new StepUIDungeonEventEndDialogShow(DungeonManager.mission, I2LocalizationManager.TranslateAndFormat(DungeonManager.mission.missionFail), false));
                yield return new WaitUntil(() => endMessageEnded == true);
            }
            AppendStep(new StepUIDungeonEventEndHide());
            // Unsubscribed on both paths; removing a handler that was never added leaves the event
            // unchanged.
            InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered -= OnDialogEventEndActionTriggered;
            AppendStep(new StepInputContext<InputContextNone>());
            AppendStep(new StepGameContextReset());
            if (DungeonManager.mission.failDialog.Count > 0)
            {
                AppendStep(new StepUIStoryMainShow(DungeonManager.mission.failDialog));
                yield return WaitUntilTimelineEmpty.Default;
            }
            // With no subscribers the event is null, and invoking it would throw.
            if(OnMissionDefeat != null)
            {
                OnMissionDefeat(DungeonManager.mission, DungeonManager.canticlesUsed.Count);
            }
            // This branch does not yield, so the task ends right after handing
            // TaskExploEndingDefeat to StartCleanTask instead of running it as a nested task.
            if (DungeonManager.mission == AssetLibrary.Get<StoryLibrary>().lordSzaregonMission)
            {
                BlackboxManager.StartCleanTask(new TaskExploEndingDefeat());
            }
            else
            {
                yield return Execute(new TaskExploGoToArkMechanicus(Mechanicus.Data.Missions.MissionData.MISSION_STATE.FAILED, true));
            }
        }

        void OnDialogEventEndActionTriggered()
        {
            endMessageEnded = true;
        }
    }
}
