using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A unit walks a path with its move skill. The path is cut to the movement the unit has left
    /// this turn (unless the use is forced, as for the AI whose path was measured already), and
    /// at the first armed area trigger the unit sets off, unless the trigger lets it walk on. The
    /// unit takes its new place at once; its model then walks the path. The distance walked is
    /// what the move skill spends, and it counts in the statistics. The triggers set off run
    /// their tasks once the unit has arrived.
    /// </summary>
    public class TaskINodeSkillableSkillMoveExecute : TaskINodeSkillableSkillExecute
    {
        private const float DEFAULT_SPEED = 4f;

        private GridPath path;

        private bool forceUse;

        private float distance;

        private readonly List<AreaTriggerAll> triggered = new List<AreaTriggerAll>();

        public TaskINodeSkillableSkillMoveExecute()
        {
        }

        public TaskINodeSkillableSkillMoveExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public TaskINodeSkillableSkillMoveExecute(INodeSkillable nodeSkillable, GridPath path)
            : base(nodeSkillable, nodeSkillable != null && nodeSkillable.GetSkills() != null ? nodeSkillable.GetSkills().GetSkillMove() : null)
        {
            this.path = path;
        }

        public TaskINodeSkillableSkillMoveExecute SetPath(GridPath path)
        {
            this.path = path;
            return this;
        }

        /// <summary>
        /// The whole path is walked, whatever movement the unit has left.
        /// </summary>
        public TaskINodeSkillableSkillMoveExecute SetForceUse(bool value)
        {
            forceUse = value;
            return this;
        }

        public override IEnumerator Execute()
        {
            if (item == null || skill == null || path == null)
            {
                yield break;
            }

            List<GridNode> nodes = GetWalkedNodes();
            if (nodes.Count == 0)
            {
                yield break;
            }

            List<Vector3> points = new List<Vector3>();
            Vector3 previous = item.Position;
            distance = 0f;
            foreach (GridNode gridNode in nodes)
            {
                distance += Vector3.Distance(previous, gridNode.Position);
                previous = gridNode.Position;
                points.Add(gridNode.Position);
            }

            // The skill spends the distance walked.
            yield return base.Execute();

            AddAction(new ActionINodeSkillableMoveBeganFactory(item));
            bool ownWalk = item is NodeScarabs || item is NodeServoskull;
            if (!ownWalk)
            {
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Walk, true));
            }

            Vector3 destination = points[points.Count - 1];
            Apply(new GameEffectINodeChangePosition(item, destination));
            AppendStep(new StepINodeMove(item, points, GetSpeed()));

            if (!ownWalk)
            {
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Walk_End, true));
            }
            AddAction(new ActionINodeSkillableMoveEndedFactory(item));

            AddStatistics();

            foreach (AreaTriggerAll areaTrigger in triggered)
            {
                yield return Trigger(areaTrigger);
            }
        }

        protected override float GetNbUse()
        {
            return distance;
        }

        /// <summary>
        /// The cells walked, the cell the unit stands on left out: within the movement left
        /// unless forced, and up to the first area trigger that stops the unit.
        /// </summary>
        private List<GridNode> GetWalkedNodes()
        {
            List<GridNode> nodes = path.GetNodes();
            if (nodes.Count > 0 && (nodes[0] == item.GridNode || nodes[0].Position == item.Position))
            {
                nodes.RemoveAt(0);
            }

            float left = forceUse ? float.MaxValue : GetMovementLeft();
            float walked = 0f;
            Vector3 previous = item.Position;
            List<GridNode> result = new List<GridNode>();
            triggered.Clear();
            foreach (GridNode gridNode in nodes)
            {
                walked += Vector3.Distance(previous, gridNode.Position);
                if (walked > left + 0.01f)
                {
                    break;
                }

                previous = gridNode.Position;
                result.Add(gridNode);

                bool stop = false;
                foreach (AreaTriggerAll areaTrigger in GetTriggersOn(gridNode))
                {
                    if (triggered.Contains(areaTrigger))
                    {
                        continue;
                    }

                    triggered.Add(areaTrigger);
                    stop |= !areaTrigger.DoNotStopMove();
                }

                if (stop)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The maximum movement of the unit less what it walked this turn.
        /// </summary>
        private float GetMovementLeft()
        {
            float max = item.GetAttributes() != null ? item.GetAttributes().GetValue<AttributeMovementRangeMax>() : 0f;
            float used = skill.GetData() != null ? skill.GetData().nbUse : 0f;
            return Mathf.Max(0f, max - used);
        }

        private float GetSpeed()
        {
            float speed = item.GetAttributes() != null ? item.GetAttributes().GetValue<AttributeMovementSpeed>() : 0f;
            return speed > 0f ? speed : DEFAULT_SPEED;
        }

        /// <summary>
        /// The armed area triggers covering the cell that the unit's side sets off.
        /// </summary>
        private IEnumerable<AreaTriggerAll> GetTriggersOn(GridNode gridNode)
        {
            GridRoom grid = BattleManager.GridManager != null ? BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1) : null;
            foreach (IAreaTrigger areaTrigger in SearchIAreaTriggerFactory.GetAll())
            {
                AreaTriggerAll areaTriggerAll = areaTrigger as AreaTriggerAll;
                if (areaTriggerAll == null || !areaTriggerAll.IsActive() || !areaTriggerAll.IsTriggerable(item.GetPlayer()))
                {
                    continue;
                }

                foreach (Vector3 coordinate in areaTriggerAll.GetGridNodeCoordinates())
                {
                    GridNode cell = grid != null ? grid.GetNode(coordinate) : null;
                    Vector3 position = cell != null ? cell.Position : coordinate;
                    if (Mathf.Approximately(position.x, gridNode.Position.x) && Mathf.Approximately(position.z, gridNode.Position.z))
                    {
                        yield return areaTriggerAll;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A trigger goes off once: it is disarmed, runs its task, then runs the interactive nodes
        /// it sets off.
        /// </summary>
        private IEnumerator Trigger(AreaTriggerAll areaTrigger)
        {
            areaTrigger.Deactivate();

            ITaskIAreaTriggerTask task = areaTrigger.GetTask();
            if (task != null)
            {
                yield return Execute(task);
            }

            foreach (INodeInteractive nodeInteractive in areaTrigger.GetNodeInteractivesToTrigger())
            {
                if (!SearchINodeInteractiveConstraints.CanExecute(nodeInteractive))
                {
                    continue;
                }

                EmergePlatform platform = nodeInteractive as EmergePlatform;
                if (platform == null)
                {
                    continue;
                }

                ITaskINodeInteractive taskInteractive = platform.GetTaskActivate();
                taskInteractive.SetINodeInteractive(nodeInteractive);
                yield return Execute(taskInteractive);
            }
        }

        private void AddStatistics()
        {
            NodePlayer nodePlayer = item.GetNodePlayer();
            if (nodePlayer != null && nodePlayer.data != null && nodePlayer.data.statistics != null)
            {
                nodePlayer.data.statistics.AddSteps(distance);
            }

            NodeTechpriest techpriest = item as NodeTechpriest;
            if (techpriest != null && techpriest.data.statistics != null)
            {
                techpriest.data.statistics.AddFoot(distance);
            }
        }

        protected override string AddToStringInfo()
        {
            return "cells: " + (path != null ? path.Count : 0) + " forced: " + forceUse;
        }
    }
}
