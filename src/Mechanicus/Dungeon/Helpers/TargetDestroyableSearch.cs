using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Finds the units a skill can hit from a grid node (by default where the source stands),
    /// facing a look-at point: living units of a side the researcher accepts, inside its area and
    /// in sight. Units of a valid side that are out of reach or out of sight are kept as
    /// unavailable targets, so the HUD can tell why they cannot be picked.
    /// </summary>
    public class TargetDestroyableSearch
    {
        /// <summary>
        /// Obstacle layers, from the lowest level to the highest.
        /// </summary>
        public static readonly string[] OBSTACLE_LAYERS = { "Obstacle1", "Obstacle2", "Obstacle3", "Obstacle4" };

        private readonly INodeSkillable source;
        private readonly ITargetResearcher researcher;

        private GridNode originNode;
        private Vector3? originPosition;
        private Vector3? lookAt;

        private readonly HashSet<INodeDestroyable> excludedTargets = new HashSet<INodeDestroyable>();
        private INodeDestroyable onlyTarget;
        private bool disableAggroMelee;

        private readonly List<TargetDestroyableInfo> targets = new List<TargetDestroyableInfo>();
        private readonly List<ITargetUnavailable<INodeSkillable, INodeDestroyable>> unavailableTargets = new List<ITargetUnavailable<INodeSkillable, INodeDestroyable>>();
        private readonly List<GridNode> nodes = new List<GridNode>();

        public TargetDestroyableSearch(INodeSkillable source, ITargetResearcher researcher)
        {
            this.source = source;
            this.researcher = researcher;
            originNode = source != null ? source.GridNode : null;
        }

        #region SETUP

        /// <summary>
        /// Searches as if the source stood on gridNode.
        /// </summary>
        public void SetOrigin(GridNode gridNode)
        {
            originNode = gridNode;
            originPosition = null;
        }

        /// <summary>
        /// Searches from a free position (e.g. the centre of a first target) instead of a node.
        /// </summary>
        public void SetOrigin(Vector3 position)
        {
            originPosition = position;
        }

        public void SetOriginNodeToNull()
        {
            originNode = null;
        }

        /// <summary>
        /// Point the area faces; only cones depend on it.
        /// </summary>
        public void SetLookAt(Vector3 position)
        {
            lookAt = position;
        }

        public void AddExcludedTarget(INodeDestroyable target)
        {
            if (target != null)
            {
                excludedTargets.Add(target);
            }
        }

        /// <summary>
        /// Keeps only this unit as a possible target.
        /// </summary>
        public void SetOnlyTarget(INodeDestroyable target)
        {
            onlyTarget = target;
        }

        /// <summary>
        /// Units held in melee can normally pick only the enemies holding them; this lifts the rule.
        /// </summary>
        public void SetDisableAggroMelee()
        {
            disableAggroMelee = true;
        }

        #endregion

        #region RESULTS

        public List<TargetDestroyableInfo> GetTargets()
        {
            return targets;
        }

        public List<ITargetUnavailable<INodeSkillable, INodeDestroyable>> GetUnavailableTargets()
        {
            return unavailableTargets;
        }

        /// <summary>
        /// Grid nodes inside the area; filled only by SearchTarget(true).
        /// </summary>
        public List<GridNode> GetNodes()
        {
            return nodes;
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
                return originNode.Position + GetCenterOffset();
            }

            return source != null ? source.GetCenterPosition() : Vector3.zero;
        }

        /// <summary>
        /// The look-at point, or a point ahead of the source when none was given.
        /// </summary>
        public Vector3 GetLookAt()
        {
            if (lookAt.HasValue)
            {
                return lookAt.Value;
            }

            Vector3 forward = Vector3.forward;
            if (source != null && source.GetPivot() != null)
            {
                forward = source.GetPivot().forward;
            }

            return GetOrigin() + forward;
        }

        #endregion

        #region SEARCH

        /// <summary>
        /// Rebuilds the results; searchNodes also lists the grid nodes inside the area.
        /// </summary>
        public void SearchTarget(bool searchNodes = false)
        {
            targets.Clear();
            unavailableTargets.Clear();
            nodes.Clear();

            if (researcher == null || researcher.GetAreaRange() == null)
            {
                return;
            }

            if (searchNodes)
            {
                SearchNodes();
            }

            List<INodeControllable> aggros = GetMeleeAggros();
            foreach (INodeDestroyable candidate in SearchINodeDestroyableFactory.GetAllActiveAlive())
            {
                if (candidate == null || excludedTargets.Contains(candidate))
                {
                    continue;
                }

                if (onlyTarget != null && candidate != onlyTarget)
                {
                    continue;
                }

                if (!researcher.IsRelationValid(GetRelation(candidate)))
                {
                    continue;
                }

                if (aggros.Count > 0 && !aggros.Contains(candidate as INodeControllable))
                {
                    continue;
                }

                if (!IsInArea(candidate))
                {
                    unavailableTargets.Add(new TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>(
                        source, candidate, Vector3.Distance(GetOrigin(), candidate.GetCenterPosition())));
                    continue;
                }

                RaycastHit hit;
                if (IsSightBlocked(candidate, out hit))
                {
                    unavailableTargets.Add(new TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable>(
                        source, candidate, GetOrigin(), candidate.GetCenterPosition(), hit));
                    continue;
                }

                targets.Add(new TargetDestroyableInfo(source, originNode, candidate, GetTargetOffsets(candidate))
                    .SetResearcher(researcher));
            }
        }

        private void SearchNodes()
        {
            if (BattleManager.GridManager == null)
            {
                return;
            }

            var grid = BattleManager.GridManager.GetGrid(Data.Grid.GridManager.GRID.Grid_1x1);
            if (grid == null)
            {
                return;
            }

            Vector3 direction = GetDirection();
            foreach (GridNode gridNode in grid.GetNodes())
            {
                if (gridNode == null)
                {
                    continue;
                }

                foreach (Vector3 origin in GetOrigins())
                {
                    if (researcher.GetAreaRange().IsInArea(origin, direction, gridNode.Position))
                    {
                        nodes.Add(gridNode);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Relation of the source's side to the target's; NONE when either has no side.
        /// </summary>
        private Faction.RELATION_TYPE GetRelation(INodeDestroyable candidate)
        {
            if (source == null || source.GetPlayer() == null || source.GetPlayer().Faction == null
                || candidate.GetPlayer() == null)
            {
                return Faction.RELATION_TYPE.NONE;
            }

            return source.GetPlayer().Faction.Compare(candidate.GetPlayer().Faction);
        }

        /// <summary>
        /// Enemies holding the source in melee at the origin node; empty when the rule is lifted or
        /// the search does not start from a node.
        /// </summary>
        private List<INodeControllable> GetMeleeAggros()
        {
            if (disableAggroMelee || source == null || originNode == null || originPosition.HasValue)
            {
                return new List<INodeControllable>();
            }

            List<INodeControllable> aggros = SearchINodeControllableFactory.GetMeleeAggro(source, originNode);
            return aggros ?? new List<INodeControllable>();
        }

        /// <summary>
        /// From a node, each cell the source would cover there is an origin and the target's cells
        /// are tested; from a free position, centres are compared.
        /// </summary>
        private bool IsInArea(INodeDestroyable candidate)
        {
            AreaRange area = researcher.GetAreaRange();
            Vector3 direction = GetDirection();

            if (originPosition.HasValue || originNode == null)
            {
                return area.IsInArea(GetOrigin(), direction, candidate.GetCenterPosition());
            }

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
                    if (area.IsInArea(origin, direction, cell.Position))
                    {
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

        private bool IsSightBlocked(INodeDestroyable candidate, out RaycastHit hit)
        {
            return IsSightBlocked(GetOrigin(), candidate.GetCenterPosition(), GetObstacleMask(researcher.GetFovLevel()), candidate, out hit);
        }

        /// <summary>
        /// The nearest obstacle of the scenery on the way between the two points. The bodies of the
        /// units and of the target stand on the obstacle layers too (a piercing shot finds its
        /// targets there), but they hide nothing.
        /// </summary>
        public static bool IsSightBlocked(Vector3 from, Vector3 to, int mask, INode target, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            if (mask == 0)
            {
                return false;
            }

            Vector3 delta = to - from;
            RaycastHit[] hits = Physics.SphereCastAll(new Ray(from, delta), 0f, delta.magnitude, mask);
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            Node targetNode = target != null ? target.Get() : null;
            foreach (RaycastHit obstacle in hits)
            {
                if (obstacle.collider == null || obstacle.collider.GetComponentInParent<INodeDestroyable>() != null
                    || targetNode != null && obstacle.collider.transform.IsChildOf(targetNode.transform))
                {
                    continue;
                }

                hit = obstacle;
                return true;
            }

            return false;
        }

        private IEnumerable<Vector3> GetOrigins()
        {
            if (originPosition.HasValue)
            {
                yield return originPosition.Value;
                yield break;
            }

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
            if (!lookAt.HasValue)
            {
                return Vector3.zero;
            }

            return lookAt.Value - GetOrigin();
        }

        private Vector3 GetCenterOffset()
        {
            if (source == null)
            {
                return Vector3.zero;
            }

            return source.GetCenterPosition() - source.Position;
        }

        /// <summary>
        /// The target's hit points as offsets from its centre, or the centre alone.
        /// </summary>
        private static List<Vector3> GetTargetOffsets(INodeDestroyable candidate)
        {
            List<Vector3> offsets = new List<Vector3>();
            Vector3 center = candidate.GetCenterPosition();
            IEnumerable<Transform> hitPoints = candidate.GetHitPoints();
            if (hitPoints != null)
            {
                foreach (Transform point in hitPoints)
                {
                    if (point != null)
                    {
                        offsets.Add(point.position - center);
                    }
                }
            }

            if (offsets.Count == 0)
            {
                offsets.Add(Vector3.zero);
            }

            return offsets;
        }

        /// <summary>
        /// Layers of the obstacles of the level or higher: level 0 or 1 gives every obstacle layer,
        /// a level above 4 gives 0 (nothing blocks).
        /// </summary>
        public static int GetObstacleMask(int fovLevel)
        {
            List<string> layers = new List<string>();
            for (int i = 0; i < OBSTACLE_LAYERS.Length; i++)
            {
                if (i + 1 >= fovLevel)
                {
                    layers.Add(OBSTACLE_LAYERS[i]);
                }
            }

            return layers.Count == 0 ? 0 : LayerMask.GetMask(layers.ToArray());
        }

        #endregion
    }
}
