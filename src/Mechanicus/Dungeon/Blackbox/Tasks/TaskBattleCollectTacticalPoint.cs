/*
 * Gives techpriests the tactical points from collectables available to them, with sound and camera
 * steps. A first pass over the player's active, living controllables only asks whether any
 * techpriest that is also a hacker has a non-zero amount to collect. If none does, only the turn
 * jingle plays. Otherwise a second pass repeats the same search, centres the camera on each
 * collectable and runs its collect task, and may show one dialog line. The turn banner is shown
 * before collecting and hidden only after the timeline has emptied.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleCollectTacticalPoint : Task
    {
        public TaskBattleCollectTacticalPoint()
        {
        }
        
        public override IEnumerator Execute()
        {
            // With a full cognition gauge nothing is appended, not even the jingle.
            if (SearchNodePlayerConstraints.IsCognitionGaugeFull()) yield break;
            
            IList<INodeControllable> nodeControllables = SearchINodeControllableFactory.GetAllActiveAlive(DungeonManager.GetMechanicus().GetPlayer());
            // Becomes true at the first non-zero amount, and the break below then stops scanning
            // further controllables.
            var collect = false;

            foreach (INodeControllable nodeControllable in nodeControllables)
            {
                if (!nodeControllable.IsTechpriest()) continue;
                // Only techpriests that are also hackers can collect, because the amount is
                // computed from the hacker.
                if (!(nodeControllable is INodeHacker nodeHacker)) continue;

                foreach (INodeTacticalPointCollectable collectable in SearchINodeControllableFactory.GetNodeCollectables(nodeControllable))
                {
                    var nbTacticalPoint = SearchINodeTacticalPointCollectableConstraints.GetTacticalPointCollectable(nodeHacker, collectable);
                    if (nbTacticalPoint == 0) continue;
                    
                    collect = true;
                }
                
                if (collect) break;
            }

            if (!collect)
            {
                AppendStep(new StepFmodEventPlayOneShot("event:/UI/M_UI_Jingle_tour_Techpriest", 0));
                yield break;
            }
          
            AppendStep(new StepFmodEventPlayOneShot("event:/UI/M_UI_Jingle_Data_Collect", 0));
            AppendStep(new StepUITurnMechanicusShow());

            // Limits the dialog line to one speaker per call.
            var didComment = false;
            foreach (INodeControllable nodeControllable in nodeControllables)
            {
                if (!nodeControllable.IsTechpriest()) continue;

                // Tracks whether this controllable collected anything, which gates the dialog roll
                // below.
                var didCollect = false;
                if (!(nodeControllable is INodeHacker nodeHacker)) continue;
                
                foreach (INodeTacticalPointCollectable collectable in SearchINodeControllableFactory.GetNodeCollectables(nodeControllable))
                {
                    var nbTacticalPoint = SearchINodeTacticalPointCollectableConstraints.GetTacticalPointCollectable(nodeHacker, collectable);
                    if (nbTacticalPoint == 0) continue;

                    didCollect = true;
                    
                    AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, collectable.GetCenterPosition(), 2f));
                    // Each collect task finishes before the next camera step is appended, so
                    // collectables are handled one after another.
                    yield return Execute(new TaskINodeTacticalPointCollect(collectable, nodeHacker, nbTacticalPoint));
                }

                if (didCollect && !didComment)
                {
                    // Range(0, 4) on ints returns 0 to 3, a 1-in-4 chance. didComment is set only
                    // for a NodeTechpriest, so a later collector can still roll if this one is not
                    // one.
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        if (nodeControllable is NodeTechpriest)
                        {
                            didComment = true;

                            // The list holds a single line, so the random pick below always
                            // returns it.
                            List<string> listText = new List<string>()
                            {
                                ScriptLocalization.Battle_Dialog.TP_GetCognition_1
                            };

                            string text = listText[UnityEngine.Random.Range(0, listText.Count)];

                            AppendStep(new StepHUDINodeTextInfoShow(nodeControllable, 2).SetLine1(text,
                                ColorConstant.msgActionStandard));
                        }
                    }
                }
            }
            
            // The short wait and the empty-timeline wait let every collect step play before the
            // banner is hidden.
            AppendStep(new StepWait(0.4f));
            yield return WaitUntilTimelineEmpty.Default;
            
            AppendStep(new StepUITurnMechanicusHide());
        }
    }
}
