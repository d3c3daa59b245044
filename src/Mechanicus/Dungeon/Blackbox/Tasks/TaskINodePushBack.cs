using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Pushes the hit node away from the pusher by up to pushBackValue grid nodes, stopping before
    /// the first node it cannot stand on, then lets the hit deal its damage. A missed hit pushes
    /// nothing.
    /// </summary>
    public abstract class TaskINodePushBack : TaskItem<INodeDestroyable>
    {
        /// <summary>
        /// World distance between two neighbour nodes of the 1x1 grid.
        /// </summary>
        private const float GRID_STEP = 1f;
        private const float PUSH_SPEED = 6f;

        protected readonly INode nodePusher;
        protected IHitInfo hitInfo;
        protected readonly float pushBackValue;
        protected readonly NodeConfig.EVENT eventNameHitStart;
        protected Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback;
        protected readonly ISkill skill;

        protected bool disableDialog;
        protected bool disableDialogDamage;

        /// <summary>
        /// Grid nodes the pushed node passes through, last one being where it stops. Empty when
        /// it cannot move at all.
        /// </summary>
        protected List<GridNode> path = new List<GridNode>();

        /// <summary>
        /// Raised with the hit info of every push that reaches a standing node, landed or dodged.
        /// </summary>
        public static event Action<IHitInfo> OnExecute;

        protected TaskINodePushBack(
            INodeDestroyable node,
            INode nodePusher,
            IHitInfo hitInfo,
            float pushBackValue,
            NodeConfig.EVENT eventNameHitStart,
            Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback,
            ISkill skill) : base(node)
        {
            this.nodePusher = nodePusher;
            this.hitInfo = hitInfo;
            this.pushBackValue = pushBackValue;
            this.eventNameHitStart = eventNameHitStart;
            this.hitCallback = hitCallback;
            this.skill = skill;
        }

        /// <summary>
        /// Hides the dodge text when the push misses.
        /// </summary>
        public TaskINodePushBack SetDisableDialog(bool value)
        {
            disableDialog = value;
            return this;
        }

        /// <summary>
        /// Passed to the hit that deals the damage after the push.
        /// </summary>
        public TaskINodePushBack SetDisableDialogDamage(bool value)
        {
            disableDialogDamage = value;
            return this;
        }

        public override IEnumerator Execute()
        {
            if (item == null || SearchAllConstraints.Dead(item))
            {
                yield break;
            }

            OnExecute?.Invoke(hitInfo);

            if (!hitInfo.HasHit())
            {
                if (!disableDialog)
                {
                    AppendStep(new StepHUDINodeTextInfoShow(item, 1.5f).SetLine2(I2.Loc.ScriptLocalization.UI.Stat_Dodge_Name, Color.white));
                }

                yield break;
            }

            path = GetPushPath();

            // The reaction plays while the node is pushed; the push itself waits for the hit
            // event on the node.
            if (eventNameHitStart != NodeConfig.EVENT.None)
            {
                AppendStep(new StepWaitForNodeEvent(item.Get(), eventNameHitStart));
            }

            yield return Hurt();

            if (path.Count > 0)
            {
                List<Vector3> positions = new List<Vector3>();
                foreach (GridNode gridNode in path)
                {
                    positions.Add(gridNode.Position);
                }

                Vector3 destination = positions[positions.Count - 1];
                Apply(new GameEffectINodeChangePosition(item, destination));
                AppendStep(new StepINodeMove(item, positions, PUSH_SPEED));
            }

            // The damage is dealt where the node ended; its hit waits for no further event since
            // the push already consumed it.
            INodePlayer killer = nodePusher as INodePlayer;
            yield return Execute(new TaskINodeSkillableHitFactory(nodePusher, killer, hitInfo, skill, NodeConfig.EVENT.None, hitCallback, NodeConfig.EVENT.None)
                .SetDisableDialog(disableDialogDamage));
        }

        /// <summary>
        /// Push reaction of the node; instant so the move starts with it.
        /// </summary>
        protected virtual IEnumerator Hurt()
        {
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Pushback, true));
            yield break;
        }

        /// <summary>
        /// Walks from the node along the pusher-to-node direction, flattened to the ground; each
        /// step must land on a walkable node whose covered nodes are free of other nodes. For
        /// example a push of 2.6 moves at most 2 nodes.
        /// </summary>
        protected List<GridNode> GetPushPath()
        {
            List<GridNode> result = new List<GridNode>();
            int nbSteps = Mathf.FloorToInt(pushBackValue);
            if (nbSteps <= 0 || nodePusher == null || BattleManager.GridManager == null)
            {
                return result;
            }

            var grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
            if (grid == null || item.GridNode == null)
            {
                return result;
            }

            Vector3 direction = item.GetCenterPosition() - nodePusher.GetCenterPosition();
            direction.y = 0f;
            if (direction.sqrMagnitude < 0.0001f)
            {
                direction = item.Get().transform.forward * -1f;
                direction.y = 0f;
            }
            direction.Normalize();

            HashSet<GridNode> occupied = GetOccupiedNodes();
            Vector3 start = item.GridNode.Position;
            GridNode previous = item.GridNode;
            for (int i = 1; i <= nbSteps; i++)
            {
                GridNode next = grid.GetNode(start + direction * (GRID_STEP * i));
                if (next == null || next == previous)
                {
                    break;
                }

                if (!CanStandOn(next, occupied))
                {
                    break;
                }

                result.Add(next);
                previous = next;
            }

            return result;
        }

        private bool CanStandOn(GridNode anchor, HashSet<GridNode> occupied)
        {
            foreach (GridNode covered in item.GetGridNodes(anchor))
            {
                if (covered == null || !covered.Walkable || occupied.Contains(covered))
                {
                    return false;
                }
            }

            return true;
        }

        private HashSet<GridNode> GetOccupiedNodes()
        {
            HashSet<GridNode> occupied = new HashSet<GridNode>();
            foreach (INodeDestroyable other in SearchINodeDestroyableFactory.GetAllActive())
            {
                if (other == item || SearchAllConstraints.Dead(other))
                {
                    continue;
                }

                foreach (GridNode gridNode in other.GetGridNodes())
                {
                    occupied.Add(gridNode);
                }
            }

            return occupied;
        }

        protected override string AddToStringInfo()
        {
            return "pusher: " + nodePusher + " value: " + pushBackValue;
        }
    }
}
