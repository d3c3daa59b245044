/*
 * Finds the units a skill can buff and lists them as TargetBuffableInfo entries tagged with the
 * researcher. SearchTarget clears the results, optionally fills the grid-node list, then puts each
 * active buffable candidate through exclusion, death, relation, area and sight checks. Area checks
 * combine GetOrigins, which gives one origin per cell the source covers at the origin node, with
 * GetDirection, the vector from GetOrigin to the look-at point. Sight checks reuse the static
 * obstacle mask and raycast of TargetDestroyableSearch from GetOrigin. The result lists are
 * reused, so they hold only the latest search.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Finds the units a skill can buff from a grid node (by default where the source stands),
    /// facing a look-at point: living units of a side the researcher accepts, inside its area and
    /// in sight. Player nodes are never found.
    /// </summary>
    public class TargetBuffableSearch
    {
        /// <summary>
        /// May be null: the relation then becomes NONE and the origin falls back to Vector3.zero.
        /// </summary>
        private readonly INodeSkillable source;
        private readonly ITargetResearcher researcher;

        private GridNode originNode;
        private Vector3? originPosition;
        private Vector3? lookAt;

        /// <summary>
        /// Candidates in this set are skipped before any other check.
        /// </summary>
        private readonly HashSet<INodeBuffable> excludedTargets = new HashSet<INodeBuffable>();

        /// <summary>
        /// GetTargets hands out this list itself, so a caller keeping it sees it emptied and
        /// refilled by the next SearchTarget.
        /// </summary>
        private readonly List<TargetBuffableInfo> targets = new List<TargetBuffableInfo>();
        private readonly List<GridNode> nodes = new List<GridNode>();

        public TargetBuffableSearch(INodeSkillable source, ITargetResearcher researcher)
        {
            this.source = source;
            this.researcher = researcher;
            // Taken once, at construction; if the source later moves, the origin stays on the old
            // node.
            originNode = source != null ? source.GridNode : null;
        }

        #region RESULTS

        public List<TargetBuffableInfo> GetTargets()
        {
            return targets;
        }

        /// <summary>
        /// Where the search looks from, at the source's centre height when it starts from a node.
        /// </summary>
        public Vector3 GetOrigin()
        {
            if (originPosition.HasValue)
            {
                return originPosition.Value;
            }

            if (originNode != null)
            {
                // Lifts the node to the source's centre height, e.g. source at (0,0,0) with centre
                // (0,1.2,0) and node at (3,0,5) gives (3,1.2,5).
                Vector3 offset = source != null ? source.GetCenterPosition() - source.Position : Vector3.zero;
                return originNode.Position + offset;
            }

            return source != null ? source.GetCenterPosition() : Vector3.zero;
        }

        #endregion

        #region SEARCH

        /// <summary>
        /// Rebuilds the results; searchNodes also lists the grid nodes inside the area.
        /// </summary>
        public void SearchTarget(bool searchNodes = false)
        {
            // Clearing happens before the early return, so a missing researcher or area leaves
            // empty results rather than stale ones.
            targets.Clear();
            nodes.Clear();

            if (researcher == null || researcher.GetAreaRange() == null)
            {
                return;
            }

            if (searchNodes)
            {
                SearchNodes();
            }

            foreach (INodeBuffable candidate in SearchINodeBuffableFactory.GetAllActive())
            {
                if (candidate == null || candidate is NodePlayer || excludedTargets.Contains(candidate))
                {
                    continue;
                }

                if (SearchAllConstraints.Dead(candidate))
                {
                    continue;
                }

                // Candidates or sources without a side give NONE, so the researcher alone decides
                // whether they qualify.
                if (!researcher.IsRelationValid(GetRelation(candidate)))
                {
                    continue;
                }

                // The raycast of the sight check runs only for candidates already inside the area.
                if (!IsInArea(candidate) || IsSightBlocked(candidate))
                {
                    continue;
                }

                targets.Add(new TargetBuffableInfo(source, candidate).SetResearcher(researcher));
            }
        }

        private void SearchNodes()
        {
            if (BattleManager.GridManager == null)
            {
                return;
            }

            // Only the 1x1 grid is scanned.
            var grid = BattleManager.GridManager.GetGrid(Data.Grid.GridManager.GRID.Grid_1x1);
            if (grid == null)
            {
                return;
            }

            Vector3 direction = GetDirection();
            foreach (GridNode gridNode in grid.GetNodes())
            {
                foreach (Vector3 origin in GetOrigins())
                {
                    if (researcher.GetAreaRange().IsInArea(origin, direction, gridNode.Position))
                    {
                        nodes.Add(gridNode);
                        // Stops at the first covering origin so a node is listed once even when
                        // several source cells reach it.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Relation of the source's side to the target's; NONE when either has no side.
        /// </summary>
        private Faction.RELATION_TYPE GetRelation(INodeBuffable candidate)
        {
            if (source == null || source.GetPlayer() == null || source.GetPlayer().Faction == null
                || candidate.GetPlayer() == null)
            {
                return Faction.RELATION_TYPE.NONE;
            }

            return source.GetPlayer().Faction.Compare(candidate.GetPlayer().Faction);
        }

        /// <summary>
        /// From a node, each cell the source would cover there is an origin and the target's cells
        /// are tested; from a free position, centres are compared.
        /// </summary>
        private bool IsInArea(INodeBuffable candidate)
        {
            AreaRange area = researcher.GetAreaRange();
            Vector3 direction = GetDirection();
            foreach (Vector3 origin in GetOrigins())
            {
                // A candidate with no grid cells is tested by its Position instead.
                bool hasCell = false;
                foreach (GridNode cell in candidate.GetGridNodes())
                {
                    if (cell == null)
                    {
                        continue;
                    }

                    hasCell = true;
                    if (area.IsInArea(origin, direction, cell.Position))
                    {
                        // One origin reaching one cell is enough.
                        return true;
                    }
                }

                if (!hasCell && area.IsInArea(origin, direction, candidate.Position))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsSightBlocked(INodeBuffable candidate)
        {
            int mask = TargetDestroyableSearch.GetObstacleMask(researcher.GetFovLevel());
            // A zero mask (field-of-view level above 4) or the source buffing itself skips the
            // raycast.
            if (mask == 0 || candidate == source)
            {
                return false;
            }

            RaycastHit hit;
            // The hit is discarded: out-of-sight units are simply dropped, with no unavailable
            // entry.
            return TargetDestroyableSearch.IsSightBlocked(GetOrigin(), candidate.GetCenterPosition(), mask, candidate, out hit);
        }

        private IEnumerable<Vector3> GetOrigins()
        {
            // A free position or a missing node gives a single origin, the one GetOrigin computes.
            if (originPosition.HasValue || originNode == null)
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
                // A source covering no cells at the node still gets one origin, the node itself.
                yield return originNode.Position;
            }
        }

        private Vector3 GetDirection()
        {
            if (!lookAt.HasValue)
            {
                // With no look-at point, IsInArea receives a zero direction.
                return Vector3.zero;
            }

            return lookAt.Value - GetOrigin();
        }

        #endregion
    }
}
