/*
 * Plays the defeat sequence for the heretek mission and then returns to the Ark with a FAILED
 * mission state. First it ends any active dungeon event. Unless the mission hides its fail
 * message, it shows that message in the event-end dialog and waits for the player to dismiss it.
 * Dismissal is detected through the endMessageEnded flag, which the input interpreter's handler
 * sets and the coroutine polls. Afterwards the dialog is hidden, input and game context are reset,
 * and any fail story dialog is played. Ambiance is stopped last, just before the return task runs.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Inputs;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskDlcHeretekDefeat : Task {
        // ##################################################################################################################
        private bool endMessageEnded;

        // ##################################################################################################################
        public override IEnumerator Execute() {
            if (DungeonManager.dungeonEvent != null)
                AddAction(new ActionINodeDungeonEventEnd(DungeonManager.dungeonEvent));

            // When missionFailHide is set, the dialog and the wait are skipped entirely, and the
            // sequence goes straight to the hiding and reset steps.
            if (!DungeonManager.mission.missionFailHide) {
                AppendStep(new StepInputContext<InputContextExploEvent>());
                // The handler is subscribed before the dialog is shown, so a dismiss action
                // arriving right after display is not lost.
                InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered += OnDialogEventEndActionTriggered;
                AppendStep(new StepUIDungeonEventEndShow());
                AppendStep(new StepUIDungeonEventEndDialogShow(DungeonManager.mission, I2LocalizationManager.TranslateAndFormat(DungeonManager.mission.missionFail), false));

                // The coroutine stalls here until OnDialogEventEndActionTriggered has run at least
                // once.
                yield return new WaitUntil(() => {
                    return endMessageEnded;
                });
            }

            AppendStep(new StepUIDungeonEventEndHide());
            // Removal runs on both branches; removing a delegate that was never added leaves a C#
            // event unchanged.
            InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventEndActionTriggered -= OnDialogEventEndActionTriggered;
            AppendStep(new StepInputContext<InputContextNone>());
            AppendStep(new StepGameContextReset());

            if (DungeonManager.mission.failDialog.Count > 0) {
                AppendStep(new StepUIStoryMainShow(DungeonManager.mission.failDialog));
                // The fail story dialog steps must drain before ambiance stops and the scene
                // change to the Ark begins.
                yield return WaitUntilTimelineEmpty.Default;
            }

            AssetLibrary.Get<SoundLibrary>().StopAmbiance(4f);
            yield return Execute(new TaskExploGoToArkMechanicus(MissionData.MISSION_STATE.FAILED, true));
        }

        // ##################################################################################################################
        private void OnDialogEventEndActionTriggered() {
            endMessageEnded = true;
        }
    }
}
