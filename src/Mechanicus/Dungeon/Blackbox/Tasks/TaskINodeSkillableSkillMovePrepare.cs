using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Lets the player move the unit while it waits for orders: the cells it can still reach this
    /// turn are shown, hovering one draws the way there, a first click chooses it (the way stays
    /// drawn) and a second click on the same cell walks it. A click elsewhere in reach chooses
    /// that cell instead; a click out of reach drops the choice. Unlike the other prepare tasks,
    /// it leaves the unit's input and game contexts as they are.
    /// </summary>
    public class TaskINodeSkillableSkillMovePrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable
    {
        private const string PATH_LINE_ID = "SkillMovePreparePath";

        private const float PATH_LINE_WIDTH = 4f;

        /// <summary>
        /// True once the player chose a destination and before it is walked or dropped.
        /// </summary>
        public bool hasMoveSelected;

        private readonly Dictionary<GridNode, BFSData<GridNode>> reachable = new Dictionary<GridNode, BFSData<GridNode>>();

        private readonly List<GridNode> rangeNodes = new List<GridNode>();

        private GridNode selectedNode;

        private bool isPathShown;

        private bool isRangeShown;

        public TaskINodeSkillableSkillMovePrepare()
        {
        }

        public TaskINodeSkillableSkillMovePrepare(INodeControllable nodeControllable)
            : base(nodeControllable, nodeControllable != null && nodeControllable.GetSkills() != null ? nodeControllable.GetSkills().GetSkillMove() : null)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null || skill == null)
            {
                yield break;
            }

            yield return base.Execute();
        }

        IEnumerator ITaskInitializable.Initialize()
        {
            Search();
            yield break;
        }

        /// <summary>
        /// Finds the cells the unit can stand on within the movement it has left this turn.
        /// </summary>
        public void Search()
        {
            reachable.Clear();
            rangeNodes.Clear();
            if (item == null || skill == null || item.GridNode == null)
            {
                return;
            }

            float left = GetMovementLeft();
            if (left <= 0f)
            {
                return;
            }

            BFSGridNode bfsGridNode = new BFSGridNode(item.GridNode, item.GetSize(), true);
            bfsGridNode.distance = left;
            bfsGridNode.AddConstraint(BFSGridNodeUtils.ConstraintWalkable);
            bfsGridNode.Calculate();

            foreach (BFSData<GridNode> bfsData in bfsGridNode.GetNodesData())
            {
                if (bfsData.node == null || bfsData.node == item.GridNode || reachable.ContainsKey(bfsData.node))
                {
                    continue;
                }

                if (!SearchNodeConstraints.CanGoOnGridNode(item, bfsData.node))
                {
                    continue;
                }

                reachable.Add(bfsData.node, bfsData);
                rangeNodes.Add(bfsData.node);
            }
        }

        public bool CanReach(GridNode gridNode)
        {
            return gridNode != null && reachable.ContainsKey(gridNode);
        }

        /// <summary>
        /// The way to a reachable cell, smoothed by the unit's seeker; null for a cell out of
        /// reach.
        /// </summary>
        public GridPath GetPath(GridNode gridNode)
        {
            BFSData<GridNode> data;
            if (gridNode == null || !reachable.TryGetValue(gridNode, out data))
            {
                return null;
            }

            GridPath path = new GridPath(data, item.GridNode);
            INodeMovable nodeMovable = item as INodeMovable;
            if (nodeMovable != null)
            {
                path.ApplyModifiers(nodeMovable.GetSeeker());
            }

            return path;
        }

        public override void Activate()
        {
            hasMoveSelected = false;
            selectedNode = null;

            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnSelected += OnSelected;

            ShowRange();
        }

        /// <summary>
        /// Removes every handler Activate added and clears what the task drew.
        /// </summary>
        public override void Deactivate()
        {
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlUnit, InputInterpreterGridNode>().OnSelected -= OnSelected;

            hasMoveSelected = false;
            selectedNode = null;
            HidePath();
            HideRange();
        }

        private void OnHovered(GridNode gridNode)
        {
            // A chosen way stays drawn until it is walked or dropped.
            if (hasMoveSelected)
            {
                return;
            }

            if (CanReach(gridNode))
            {
                ShowPath(gridNode);
            }
            else
            {
                HidePath();
            }
        }

        private void OnSelected(GridNode gridNode)
        {
            if (!CanReach(gridNode))
            {
                if (hasMoveSelected)
                {
                    hasMoveSelected = false;
                    selectedNode = null;
                    HidePath();
                }

                AddStepError();
                return;
            }

            if (hasMoveSelected && gridNode == selectedNode)
            {
                GridPath path = GetPath(gridNode);
                hasMoveSelected = false;
                selectedNode = null;
                StartBlackboxRoutine(Move(path));
                return;
            }

            hasMoveSelected = true;
            selectedNode = gridNode;
            ShowPath(gridNode);
        }

        /// <summary>
        /// Walks the way with the move skill's own execute task, then the skill ends and the unit
        /// gets its orders again.
        /// </summary>
        private IEnumerator Move(GridPath path)
        {
            if (path == null)
            {
                yield break;
            }

            TaskINodeSkillableSkillMoveExecute moveExecute = null;
            if (skill.GetBehaviourTask() != null)
            {
                moveExecute = skill.GetBehaviourTask().GetTaskExecute() as TaskINodeSkillableSkillMoveExecute;
            }
            if (moveExecute == null)
            {
                moveExecute = new TaskINodeSkillableSkillMoveExecute(item, skill);
            }

            moveExecute.SetPath(path);
            yield return Execute(moveExecute);
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        private float GetMovementLeft()
        {
            float max = item.GetAttributes() != null ? item.GetAttributes().GetValue<AttributeMovementRangeMax>() : 0f;
            float used = skill.GetData() != null ? skill.GetData().nbUse : 0f;
            return Mathf.Max(0f, max - used);
        }

        private void ShowRange()
        {
            if (rangeNodes.Count == 0)
            {
                return;
            }

            isRangeShown = true;
            AppendStep(new StepHUDGridRadiusNodeShow(new List<GridNode>(rangeNodes), node => node.SetColor(ColorConstant.gridNodeAllyColor)));
        }

        private void HideRange()
        {
            if (!isRangeShown)
            {
                return;
            }

            isRangeShown = false;
            AppendStep(new StepHUDGridRadiusNodeHide(new List<GridNode>(rangeNodes)));
        }

        private void ShowPath(GridNode gridNode)
        {
            GridPath path = GetPath(gridNode);
            if (path == null)
            {
                HidePath();
                return;
            }

            List<Vector3> points = new List<Vector3> { item.Position };
            points.AddRange(path.GetVectorPath());

            HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
            isPathShown = true;
            AppendStep(new StepHUDLineDraw(PATH_LINE_ID, points, Color.white, PATH_LINE_WIDTH, Vector3.zero, library != null ? library.matPathLine : null));
        }

        private void HidePath()
        {
            if (!isPathShown)
            {
                return;
            }

            isPathShown = false;
            AppendStep(new StepHUDLineHide(PATH_LINE_ID));
        }

        protected override string AddToStringInfo()
        {
            return "reachable: " + reachable.Count + " selected: " + hasMoveSelected;
        }
    }
}
