/*
 * Builds a noosphere overlay on the battle HUD by appending show steps when activated and matching
 * hide steps when deactivated. Activate first computes the covered cells. It then gives every
 * active, living unit a health bar and, if enabled, its name, and marks each non-Mechanicus unit
 * standing on a covered cell. Last, it colours the covered cells. Everything shown is recorded in
 * three lists, so Hide can undo exactly that set and clear the lists. Execute does no work; the
 * task acts only through Activate and Deactivate.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// The noosphere view of the battle, shown while the task is active: every unit in play shows
    /// its health bar, the units standing in the noosphere of the squad's hackers are marked, and,
    /// as asked, the names of the units and the cells covered by the noosphere are shown. The
    /// noosphere covers the cells within the noosphere radius of each hacker of the squad.
    /// </summary>
    public class TaskINodeSkillableNoosphereVision : TaskItem<INodeControllable>, ITaskSubSingle
    {
        /// <summary>
        /// The name text uses the same duration as the health bar shown with it, so names last as
        /// long as the bars; Hide force-hides both.
        /// </summary>
        private const float NAME_DURATION = -1f;

        /// <summary>
        /// Both display flags are read only inside Activate, so changing them affects the next
        /// Activate, not the overlay already shown.
        /// </summary>
        private bool displayName = true;

        private bool displayGroundTiles = true;

        private bool isShown;

        /// <summary>
        /// Holds the units that got a health bar, so Hide hides the same units even if the set of
        /// active units has changed since.
        /// </summary>
        private readonly List<INodeDestroyable> shownNodes = new List<INodeDestroyable>();

        /// <summary>
        /// Holds the marker ids that StepHUDObjectHide removes in Hide.
        /// </summary>
        private readonly List<string> shownMarkers = new List<string>();

        private readonly List<GridNode> shownGroundTiles = new List<GridNode>();

        public TaskINodeSkillableNoosphereVision()
        {
        }

        public TaskINodeSkillableNoosphereVision(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override IEnumerator Execute()
        {
            // Nothing runs here; the view is driven entirely by Activate and Deactivate from
            // outside.
            yield break;
        }

        public void SetDisplayName(bool value)
        {
            displayName = value;
        }

        public void SetGroundTiles(bool value)
        {
            displayGroundTiles = value;
        }

        /// <summary>
        /// Back to the full view the noosphere key opens: names and covered cells shown.
        /// </summary>
        public void ResetDisplayValues()
        {
            displayName = true;
            displayGroundTiles = true;
        }

        public TaskConfig.SUBTASK_TYPE GetSubTaskType()
        {
            return TaskConfig.SUBTASK_TYPE.NOOSPHERE;
        }

        public void Activate()
        {
            // A second Activate first undoes the current view, so the lists never hold duplicates
            // and old HUD elements are not left behind.
            if (isShown)
            {
                Hide();
            }

            isShown = true;
            HashSet<GridNode> noosphere = RefreshNoosphereRange();

            foreach (INodeDestroyable nodeDestroyable in SearchINodeDestroyableFactory.GetAllActiveAlive())
            {
                if (nodeDestroyable == null || nodeDestroyable.Get() == null)
                {
                    continue;
                }

                shownNodes.Add(nodeDestroyable);
                AppendStep(new StepHUDINodeDestroyableHealthShow(nodeDestroyable, -1f));

                if (displayName)
                {
                    AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable, NAME_DURATION).SetLine1(nodeDestroyable.GetName(), Color.white));
                }

                // A unit counts as inside when any one of its cells is covered, so a large unit
                // touching the edge is marked.
                if (!nodeDestroyable.IsMechanicus() && IsInNoosphere(nodeDestroyable, noosphere))
                {
                    ShowMarker(nodeDestroyable);
                }
            }

            // The noosphere is empty when there is no Mechanicus, no 1x1 grid or no hacker with a
            // positive radius; then no cells are coloured.
            if (displayGroundTiles && noosphere.Count > 0)
            {
                shownGroundTiles.AddRange(noosphere);
                AppendStep(new StepHUDGridRadiusNodeShow(shownGroundTiles, node => node.SetColor(ColorConstant.cognitionWorldColor)));
            }
        }

        public void Deactivate()
        {
            // Calling Deactivate without an earlier Activate appends nothing.
            if (!isShown)
            {
                return;
            }

            Hide();
        }

        private void Hide()
        {
            isShown = false;

            foreach (INodeDestroyable nodeDestroyable in shownNodes)
            {
                if (nodeDestroyable == null || nodeDestroyable.Get() == null)
                {
                    continue;
                }

                AppendStep(new StepHUDINodeDestroyableHealthHide(nodeDestroyable));
                AppendStep(new StepHUDINodeTextInfoForceHide(nodeDestroyable));
            }
            shownNodes.Clear();

            foreach (string marker in shownMarkers)
            {
                AppendStep(new StepHUDObjectHide(marker));
            }
            shownMarkers.Clear();

            if (shownGroundTiles.Count > 0)
            {
                // A copy goes to the hide step because shownGroundTiles is cleared right after.
                AppendStep(new StepHUDGridRadiusNodeHide(new List<GridNode>(shownGroundTiles)));
                shownGroundTiles.Clear();
            }
        }

        private void ShowMarker(INodeDestroyable nodeDestroyable)
        {
            HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
            if (library == null || library.prefabHUDHighlightedNodeInNoosphere == null)
            {
                return;
            }

            // The same unit yields the same id on every Activate, and Hide removes the marker by
            // that id.
            string id = "NoosphereVision" + nodeDestroyable.GetHashCode();
            shownMarkers.Add(id);
            Vector3 position = nodeDestroyable.GetCenterPosition();
            // The marker starts and ends at the unit's centre and is scaled evenly by its size; a
            // unit of size 2 gets scale (2, 2, 2).
            AppendStep(new StepHUDObjectShow(id, library.prefabHUDHighlightedNodeInNoosphere.gameObject, position, position, Vector3.one * nodeDestroyable.GetSize()));
        }

        private static bool IsInNoosphere(INode node, HashSet<GridNode> noosphere)
        {
            foreach (GridNode gridNode in node.GetGridNodes())
            {
                if (gridNode != null && noosphere.Contains(gridNode))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Works out the cells the squad's noosphere covers now, keeps them as the main noosphere
        /// of the Mechanicus, and returns them.
        /// </summary>
        private static HashSet<GridNode> RefreshNoosphereRange()
        {
            HashSet<GridNode> range = new HashSet<GridNode>();
            NodePlayer mechanicus = DungeonManager.GetMechanicus();
            // Only the 1x1 grid is searched, so the covered cells are always cells of that grid.
            GridRoom grid = BattleManager.GridManager != null ? BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1) : null;
            if (mechanicus == null || grid == null)
            {
                return range;
            }

            foreach (INodeSkillable nodeSkillable in Search.INodeSkillables.GetAll())
            {
                INodeHacker hacker = nodeSkillable as INodeHacker;
                if (hacker == null || nodeSkillable.GetNodePlayer() != mechanicus || !SearchAllConstraints.ActiveAlive(nodeSkillable))
                {
                    continue;
                }

                // A hacker with a radius of 0 or less adds no cells.
                float radius = hacker.GetRadiusMax();
                if (radius <= 0f)
                {
                    continue;
                }

                Vector3 center = nodeSkillable.GetCenterPosition();
                foreach (GridNode gridNode in grid.GetNodes())
                {
                    Vector3 position = gridNode.Position;
                    // Distance is measured on the ground plane, ignoring height. For a cell at (3,
                    // 9, 4) and a centre at (0, 0, 0), the flat vector is (3, 0, 4) with length 5,
                    // which is covered for a radius of 5 because the test is inclusive.
                    Vector3 flat = new Vector3(position.x - center.x, 0f, position.z - center.z);
                    if (flat.magnitude <= radius)
                    {
                        range.Add(gridNode);
                    }
                }
            }

            if (mechanicus.data != null)
            {
                // A copy is stored, so the set returned to Activate and the stored main noosphere
                // do not share one instance.
                mechanicus.data.mainNoosphereRange = new HashSet<GridNode>(range);
            }

            return range;
        }
    }
}
