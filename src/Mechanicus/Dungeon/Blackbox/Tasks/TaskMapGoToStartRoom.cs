/*
 * Moves the player node to the start room and centres the exploration camera on it. On the first
 * visit only, it also plays the mission's map dialog and title on the INTERACTIVE_1 layer, then
 * applies an effect that marks the intro as seen.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskMapGoToStartRoom : TaskItem<Map> {
        // ##################################################################################################################
        private Vector2 roomPosition;

        // ##################################################################################################################
        public TaskMapGoToStartRoom(Map map, Vector2 roomPosition) : base(map) {
            this.roomPosition = roomPosition;
        }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            AddAction(new ActionNodePlayerGoToRoom(DungeonManager.GetMechanicus(), roomPosition));

            // The room is looked up on DungeonManager.map rather than on item.
            AppendStep
            (
                new StepCameraCenter
                (
                    DungeonManager.engine3D.containerCamera,
                    DungeonManager.map.GetRoom(roomPosition).transform.position
                )
            );

            // Once the intro has been seen, later calls stop after the move and camera steps.
            if (DungeonManager.GetMechanicus().data.missionIntroSeen) {
                yield break;
            }

            if (DungeonManager.mission.mapDialog.Count > 0) {
                AppendStep
                (
                    new StepUIStoryMainShow(DungeonManager.mission.mapDialog),
                    TimelineConfig.LAYER.INTERACTIVE_1
                );
            }

            // The title task is executed after the optional dialog step is queued on the same
            // layer, so it follows the dialog.
            yield return Execute(new TaskExploShowMissionTitle().SetStepLayer(TimelineConfig.LAYER.INTERACTIVE_1));
            // The seen flag is applied only after the title task completes, which routes later
            // calls to the early exit above.
            Apply(new GameEffectNodePlayerMissionIntroSeen(DungeonManager.GetMechanicus()));
        }
    }
}
