/*
 * Plays the Heretek victory sequence. Unless the mission hides its success text, it shows the end
 * dialog and blocks until the player confirms it. It then hides the UI, resets the input and game
 * context, plays any success story dialog and returns to the Ark with a SUCCESS state.
 */
using System.Collections;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskDlcHeretekVictory : Task
    {
        /// <summary>
        /// Set only by the input callback and polled by the WaitUntil below, so it has to start
        /// false.
        /// </summary>
        bool endMessageEnded;

        public TaskDlcHeretekVictory()
        {
        }

        public override IEnumerator Execute()
        {
            if (!DungeonManager.mission.missionSuccessHide)
            {
                AppendStep(new StepInputContext<InputContextExploEvent>());
                // The interpreter's confirm event flips endMessageEnded, and Unity's WaitUntil
                // checks it once per frame until it is true.
                InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered += OnDialogEventEndActionTriggered;
                AppendStep(new StepUIDungeonEventEndShow());
                AppendStep(new StepUIDungeonEventEndDialogShow(DungeonManager.mission, I2LocalizationManager.TranslateAndFormat(DungeonManager.mission.missionSuccess), true));
                yield return new WaitUntil(() => endMessageEnded == true);
            }
            AppendStep(new StepUIDungeonEventEndHide());
            // This runs on both paths. When the dialog was skipped, the handler was never added,
            // and removing a delegate that is absent leaves the event unchanged.
            InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered -= OnDialogEventEndActionTriggered;
            AppendStep(new StepInputContext<InputContextNone>());
            AppendStep(new StepGameContextReset());
            if (DungeonManager.mission.successDialog.Count > 0)
            {
                AppendStep(new StepUIStoryMainShow(DungeonManager.mission.successDialog));
                // Waits until the story dialog steps have drained before fading the ambiance and
                // leaving for the Ark.
                yield return WaitUntilTimelineEmpty.Default;
            }
            AssetLibrary.Get<SoundLibrary>().StopAmbiance(4);
            yield return Execute(new TaskExploGoToArkMechanicus(Mechanicus.Data.Missions.MissionData.MISSION_STATE.SUCCESS, true));
        }

        void OnDialogEventEndActionTriggered()
        {
            endMessageEnded = true;
        }
    }
}
