/*
 * Switches from the heretek cinematic view into battle. It resets the game context, stops
 * exploration music, and shows the loading screen, waiting for the timeline after each stage. It
 * then undoes the launch setup: cinematic mode goes off, exploration is hidden, and the cinematic
 * camera is replaced by the battle camera. The room templates disabled at launch are re-enabled,
 * and the stored heretek template and start position are applied. Finally the battle launch task
 * is started.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskDlcHeretekStartBattle : Task {
        // ##################################################################################################################
        public TaskDlcHeretekStartBattle() { }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            AppendStep(new StepGameContextReset());
            yield return WaitUntilTimelineEmpty.Default;

            AssetLibrary.Get<SoundLibrary>().StopExploMusic();
            AppendStep(new StepUILoadingShow(1f));
            // The loading screen must be fully shown before the scene underneath is rearranged.
            yield return WaitUntilTimelineEmpty.Default;

            AppendStep(new StepShaderGlobalFloat("CinematicMode", 0f));
            AddAction(new ActionExploHide());

            BattleManager.room.dlcHeretekCinematicCamera.gameObject.SetActive(false);
            // A frame passes between disabling the cinematic camera and enabling the battle
            // camera, and another before the templates come back.
            yield return new CustomWaitForNextFrame();

            BattleManager.engine3D.containerCamera.gameObject.SetActive(true);
            yield return new CustomWaitForNextFrame();

            // Inactive children must be included because the launch task deactivated these
            // templates.
            foreach (RoomTemplate roomTemplate in BattleManager.room.GetComponentsInChildren<RoomTemplate>(true)) {
                roomTemplate.gameObject.SetActive(true);
            }

            BattleManager.room.SetTemplateDlc(DungeonManager.GetMechanicus().data.dlcHeretekTemplate, DungeonManager.GetMechanicus().data.dlcHeretekStartPosition);

            // The battle launch goes through StartCleanTask instead of Execute, so this coroutine
            // does not wait for it.
            BlackboxManager.StartCleanTask
            (
                new TaskBattleLaunch()
            );
        }
    }
}
