/*
 * Queues show or hide steps for the map's pointers so that at most four living pointers are
 * visible. Pointers are counted in the order GetMechanicusPointers returns them. Dead pointers,
 * and living ones beyond the first four, are hidden.
 */
using System;
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskMapPointerRefresh : TaskItem<Map> {
        // ##################################################################################################################
        public TaskMapPointerRefresh(Map map) : base(map) { }

        // ##################################################################################################################
        public override IEnumerator Execute() {
            int pointerShown = 0;

            foreach (NodeDungeonPointer nodeDungeonPointer in item.GetMechanicusPointers()) {
                // Pointers that are null or lack a controllable get no step at all, so their
                // visibility is left unchanged.
                if (nodeDungeonPointer == null || nodeDungeonPointer.nodeControllable == null) continue;
                bool dead = true;

                // Any exception thrown by Dead() is swallowed, and dead keeps its default of true,
                // so such a pointer is hidden.
                try {
                    dead = nodeDungeonPointer.nodeControllable.Dead();
                }
                catch (Exception) {
                }

                // Example: pointers A alive, B dead, C, D, E and F alive. A, C, D and E are shown,
                // while B and F are hidden; dead pointers do not use up a slot.
                if (pointerShown >= 4 || dead) {
                    AppendStep(new StepGameObjectHide(nodeDungeonPointer.gameObject));
                    continue;
                }

                AppendStep(new StepGameObjectShow(nodeDungeonPointer.gameObject));
                pointerShown++;
            }

            yield break;
        }
    }
}
