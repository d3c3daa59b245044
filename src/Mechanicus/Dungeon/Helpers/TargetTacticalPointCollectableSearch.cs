/*
 * Finds the tactical point holders a hacker can reach from a grid node and see. The constructor
 * resolves the skillable source and its current node. SetOrigin and SetLookAt may then move the
 * origin and aim the area before SearchTarget rebuilds the targets and nodes lists, which
 * GetTargets and GetNodes return as the same instances. A candidate counts when any of its cells
 * lies in the researcher's area around any cell the source would cover at the origin node. The
 * sight check from the origin centre to the candidate centre must also not report it blocked.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Finds the tactical point holders a hacker can collect from a grid node (by default where
    /// it stands): collectable holders inside the researcher's area and in sight.
    /// </summary>
    public class TargetTacticalPointCollectableSearch
    {
        private readonly INodeHacker hacker;
        private readonly INodeSkillable source;
        private readonly ITargetResearcher researcher;

        private GridNode originNode;
        private Vector3? lookAt;

        private readonly List<TargetTacticalPointCollectableInfo> targets = new List<TargetTacticalPointCollectableInfo>();
        private readonly List<GridNode> nodes = new List<GridNode>();

        public TargetTacticalPointCollectableSearch(INodeHacker hacker, ITargetResearcher researcher)
        {
            this.hacker = hacker;
            this.researcher = researcher;
            // Prefers the controllable the hacker returns. If that is null, it falls back to the
            // hacker cast to INodeSkillable, which stays null when there is no hacker or it is not
            // one.
            source = hacker != null ? hacker.GetINodeControllable() : null;
            if (source == null)
            {
                source = hacker as INodeSkillable;
            }
            // Without a source the origin node is null, and GetOrigin then returns Vector3.zero.
            originNode = source != null ? source.GridNode : null;
        }

        /// <summary>
        /// Searches as if the hacker stood on gridNode.
        /// </summary>
        public void SetOrigin(GridNode gridNode)
        {
            originNode = gridNode;
        }

        public void SetLookAt(Vector3 position)
        {
            lookAt = position;
        }

        public List<TargetTacticalPointCollectableInfo> GetTargets()
        {
            return targets;
        }

        /// <summary>
        /// Grid nodes inside the area; filled only by SearchTarget(true).
        /// </summary>
        public List<GridNode> GetNodes()
        {
            return nodes;
        }

        public Vector3 GetOrigin()
        {
            if (originNode != null)
            {
                // Keeps the source's centre offset on the new node. For a source whose centre is 1
                // above its position, a node at (3,0,5) gives an origin of (3,1,5).
                Vector3 offset = source != null ? source.GetCenterPosition() - source.Position : Vector3.zero;
                return originNode.Position + offset;
            }

            // With no origin node, the source's current centre is used.
            return source != null ? source.GetCenterPosition() : Vector3.zero;
        }

        /// <summary>
        /// Rebuilds the results; searchNodes also lists the grid nodes inside the area.
        /// </summary>
        public void SearchTarget(bool searchNodes = false)
        {
            // Both lists are emptied first, so results of two searches never mix and callers
            // holding the lists see the refill.
            targets.Clear();
            nodes.Clear();

            // With no researcher or area, both lists stay empty.
            if (researcher == null || researcher.GetAreaRange() == null)
            {
                return;
            }

            if (searchNodes)
            {
                SearchNodes();
            }

            foreach (INodeTacticalPointCollectable candidate in SearchINodeTacticalPointCollectableFactory.GetAllCollectable())
            {
                if (candidate == null || !IsInArea(candidate))
                {
                    continue;
                }

                // The mask comes from the researcher's fov level. The hit from the check is
                // discarded.
                int mask = TargetDestroyableSearch.GetObstacleMask(researcher.GetFovLevel());
                RaycastHit hit;
                if (TargetDestroyableSearch.IsSightBlocked(GetOrigin(), candidate.GetCenterPosition(), mask, candidate, out hit))
                {
                    continue;
                }

                // The result keeps the hacker itself, not the resolved source, plus the researcher
                // that found it.
                targets.Add(new TargetTacticalPointCollectableInfo(hacker, candidate).SetResearcher(researcher));
            }
        }

        private void SearchNodes()
        {
            if (BattleManager.GridManager == null)
            {
                return;
            }

            // Only the 1x1 grid is scanned. Without the manager or that grid, the node list stays
            // empty while targets are still searched.
            var grid = BattleManager.GridManager.GetGrid(Data.Grid.GridManager.GRID.Grid_1x1);
            if (grid == null)
            {
                return;
            }

            foreach (GridNode gridNode in grid.GetNodes())
            {
                if (gridNode == null)
                {
                    continue;
                }

                foreach (Vector3 origin in GetOrigins())
                {
                    if (researcher.GetAreaRange().IsInArea(origin, GetDirection(), gridNode.Position))
                    {
                        nodes.Add(gridNode);
                        // Stops at the first origin cell that covers the node, so a node reached
                        // from several cells is added once.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// In reach when any cell of the holder (or its position, without cells) lies in the area
        /// around any cell the hacker covers.
        /// </summary>
        private bool IsInArea(INodeTacticalPointCollectable candidate)
        {
            AreaRange area = researcher.GetAreaRange();
            foreach (Vector3 origin in GetOrigins())
            {
                bool hasCell = false;
                foreach (GridNode cell in candidate.GetGridNodes())
                {
                    if (cell == null)
                    {
                        continue;
                    }

                    hasCell = true;
                    if (area.IsInArea(origin, GetDirection(), cell.Position))
                    {
                        return true;
                    }
                }

                // hasCell is reset for each origin. The holder's own position is tested only when
                // it lists no non-null cell.
                if (!hasCell && area.IsInArea(origin, GetDirection(), candidate.Position))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields the positions of the non-null cells source.GetGridNodes returns for the origin
        /// node, so a unit covering several cells reaches from each. The node's own position is
        /// yielded when there is no source or no cell.
        /// </summary>
        private IEnumerable<Vector3> GetOrigins()
        {
            if (originNode == null)
            {
                yield return GetOrigin();
                yield break;
            }

            bool any = false;
            if (source != null)
            {
                foreach (GridNode cell in source.GetGridNodes(originNode))
                {
                    if (cell == null)
                    {
                        continue;
                    }

                    any = true;
                    yield return cell.Position;
                }
            }

            if (!any)
            {
                yield return originNode.Position;
            }
        }

        private Vector3 GetDirection()
        {
            // Recomputed on every area test, so the direction always runs from the current origin
            // to the look-at point. It is zero when SetLookAt was never called.
            return lookAt.HasValue ? lookAt.Value - GetOrigin() : Vector3.zero;
        }
    }
}
