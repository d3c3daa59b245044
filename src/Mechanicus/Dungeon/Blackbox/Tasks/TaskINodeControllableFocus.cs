/*
 * Focuses a controllable node and hands it control. It can first center the camera on the node's
 * center position, with camera control disabled during that move, and then runs the control task
 * for the node.
 */
using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskINodeControllableFocus : TaskItem<INodeControllable> {
        /// <summary>
        /// Defaults to true. When false the camera stays where it is and only the control task
        /// runs.
        /// </summary>
        private readonly bool moveCamera;

        public TaskINodeControllableFocus(INodeControllable nodeControllable, bool moveCamera = true) : base(
            nodeControllable) {
            this.moveCamera = moveCamera;
        }

        public override IEnumerator Execute() {
            if (moveCamera) {
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition())
                    .DisableControlCamera());
            }

            yield return Execute(new TaskINodeControllableControl(item));
        }
    }
}
