/*
 * Starts a controllable node's turn. For the controllable player's techpriest, it first scans
 * every active, unscanned necron prop whose hack position lies on a grid node the techpriest
 * occupies. It then runs the battle-end check and continues in OnEndChecked only if the battle
 * goes on. That step resets living metal when a dead necron lord is found and refreshes the
 * cognition-points UI. It also swaps machine-spirit skills on equipped gear by the spirit's angry
 * state. Finally it hands control either to the player, after collecting tactical points, or to
 * the AI task.
 */
using Mechanicus.Dungeon.Entities;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeControllableControl : TaskItem<INodeControllable>
    {
        public TaskINodeControllableControl(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }
        
        public override IEnumerator Execute()
        {
            // Scanning happens only for a node whose player is controllable; GetScannables adds
            // the techpriest filter.
            if (item.GetPlayer().isControllable)
            {
                foreach (var necronProps in GetScannables())
                {
                    yield return Execute(new TaskNodeNecronPropsScan(necronProps, item as NodeTechpriest));
                }
            }
            
            // OnEndChecked is passed as the callback, so everything after the end check runs
            // inside it with the result.
            yield return Execute(new TaskBattleCheckEnd(OnEndChecked));
        }

        IEnumerator OnEndChecked(bool isEnd)
        {
            if (isEnd)
                yield break;

            // Each active destroyable that is a dead necron lord starts its own
            // TaskLivingMetalReset.
            foreach (var nodesDestroyable in SearchINodeDestroyableFactory.GetAllActive())
            {
                NodeNecronLord lord = nodesDestroyable as NodeNecronLord;
                if (lord != null)
                {
                    if (SearchAllConstraints.Dead(nodesDestroyable))
                    {
                        yield return Execute(new TaskLivingMetalReset());
                    }
                }
            }

            AppendStep(new StepUICognitionPointsUpdate(DungeonManager.GetMechanicus()));

            foreach (IEquipment equipment in item.GetEquipedEquipments())
            {
                EquipmentBehaviourMachineSpirit http =
                    equipment.Get<EquipmentBehaviourMachineSpirit>();
                EquipmentBehaviourSkillable ebs =
                    equipment.Get<EquipmentBehaviourSkillable>();
                // Equipment needs both the machine-spirit and skillable behaviours and a main
                // skill, or its skills are left unchanged.
                if (http == null || ebs == null || ebs.GetMainSkill() == null)
                    continue;

                EquipmentBehaviourMachineSpiritData ebhttpd =
                    equipment.GetData<EquipmentBehaviourMachineSpiritData>();
                // Only equipped skills that come from this equipment and carry a machine-spirit
                // skill behaviour are swapped.
                foreach (var skill in item.GetEquipedSkills())
                {
                    if (skill.GetEquipment() != equipment)
                        continue;

                    Data.Skills.SkillBehaviourMachineSpirit shttp =
                        skill.Get<Data.Skills.SkillBehaviourMachineSpirit>();
                    if (shttp == null)
                        continue;

                    // An angry spirit switches the skill to its machine-spirit form; otherwise the
                    // skill goes back to its base form.
                    if (ebhttpd.IsAngry())
                        skill.UpdateSkill(shttp.GetMachineSpiritSkill());
                    else
                        skill.UpdateSkill(shttp.GetBaseSkill());
                }
            }

            // The same controllable flag decides between the player path, which collects tactical
            // points and then hands control, and the AI path.
            if (item.GetPlayer().isControllable)
            {
                foreach (var nodeTacticalPointCollectable in
                    SearchINodeTacticalPointCollectableFactory.GetAllCollectable())
                {
                    yield return Execute(
                        new TaskINodeTacticalPointTryCollect(nodeTacticalPointCollectable));
                }

                yield return Execute(new TaskINodeControllableControlMe(item));
            }
            else
            {
                yield return Execute(new TaskINodeControllableControlAi(item));
            }
        }
        
        
        /// <summary>
        /// Lazily yields the props this node can scan; a non-techpriest yields none.
        /// </summary>
        IEnumerable<NodeNecronProps> GetScannables()
        {
            if(!item.IsTechpriest())
                yield break;

            foreach (var nodeNecronProps in SearchNodeNecronPropsFactory.GetAllNotScanned())
            {
                if(!SearchINodeDestroyableConstraints.Active(nodeNecronProps))
                    continue;
                
                foreach (Transform hackPosition in nodeNecronProps.hackPositions)
                {
                    // A hack position is mapped to the 1x1 grid; a position with no grid node
                    // there cannot match.
                    var gridNode = BattleManager.GridManager.GetGrid(Data.Grid.GridManager.GRID.Grid_1x1).GetNode(hackPosition.position);
                    if(gridNode == null)
                        continue;
                    
                    // A prop qualifies when one of its hack positions falls on a grid node the
                    // node occupies.
                    if (item.GetGridNodes().Contains(gridNode))
                    {
                        yield return nodeNecronProps;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hands the turn to the AI by selecting the node when it runs; deactivating the task unselects
    /// it again, and activating does nothing.
    /// </summary>
    public class TaskINodeControllableControlAi : TaskItem<INodeControllable>, ITaskActive
    {
        public TaskINodeControllableControlAi(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override IEnumerator Execute()
        {
            AddAction(
                new ActionINodeControllableSelect(item));

            yield break;
        }

        void ITaskActive.Activate()
        {
        }

        void ITaskActive.Deactivate()
        {
            AddAction(new ActionINodeControllableUnSelect(item));
        }
    }
}
