using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    /// <summary>
    /// One option for the AI: a skill with what it aims at (a destroyable, a collectable, a
    /// scarab trap, or every target of a cone), and the move to make first, if any. A null skill
    /// means a plain move.
    /// </summary>
    public class TargetAction
    {
        private readonly ISkill skill;

        /// <summary>
        /// For a cone skill: the search that found the targets and the point the cone faces.
        /// </summary>
        public readonly TargetDestroyableSearch targetDestroyableSearchCone;
        public readonly Vector3 targetPositionCone;

        public TargetAction(ISkill skill, TargetDestroyableInfo targetDestroyableInfo)
        {
            this.skill = skill;
            TargetDestroyableInfo = targetDestroyableInfo;
        }

        public TargetAction(ISkill skill, TargetTacticalPointCollectableInfo targetCollectableInfo)
        {
            this.skill = skill;
            TargetCollectableInfo = targetCollectableInfo;
        }

        /// <summary>
        /// A cone aimed at lookAt: TargetInfos holds every target the search found, and the first
        /// of them is the main target.
        /// </summary>
        public TargetAction(ISkill skill, TargetDestroyableSearch targetDestroyableSearch, Vector3 lookAt)
        {
            this.skill = skill;
            targetDestroyableSearchCone = targetDestroyableSearch;
            targetPositionCone = lookAt;
            TargetInfos = new List<TargetDestroyableInfo>();
            if (targetDestroyableSearch == null)
            {
                return;
            }
            foreach (TargetDestroyableInfo targetInfo in targetDestroyableSearch.GetTargets())
            {
                TargetInfos.Add(targetInfo);
            }
            if (TargetInfos.Count > 0)
            {
                TargetDestroyableInfo = TargetInfos[0];
            }
        }

        public ISkill Skill
        {
            get { return skill; }
        }

        public TargetDestroyableInfo TargetDestroyableInfo { get; private set; }

        public TargetTacticalPointCollectableInfo TargetCollectableInfo { get; private set; }

        public TargetNodeScarabsTrapInfo TargetNodeScarabsTrapInfo { get; private set; }

        /// <summary>
        /// Every target hit at once; null for an action with a single target.
        /// </summary>
        public List<TargetDestroyableInfo> TargetInfos { get; private set; }

        /// <summary>
        /// The path of the move; null when the unit does not move or only the tile is known.
        /// </summary>
        public GridPath Path { get; private set; }

        /// <summary>
        /// The tile the move leads to; null when the unit does not move.
        /// </summary>
        public BFSData<GridNode> Destination { get; private set; }

        public void AddMove(GridPath path, BFSData<GridNode> destination)
        {
            Path = path;
            Destination = destination;
        }

        /// <summary>
        /// The unit aimed at, whichever kind of target this action has; null for a plain move.
        /// </summary>
        public INode GetTarget()
        {
            if (TargetDestroyableInfo != null)
            {
                return TargetDestroyableInfo.GetTarget() as INode;
            }
            if (TargetCollectableInfo != null)
            {
                return TargetCollectableInfo.GetTarget() as INode;
            }
            if (TargetNodeScarabsTrapInfo != null)
            {
                return TargetNodeScarabsTrapInfo.GetTarget() as INode;
            }
            return null;
        }

        public override string ToString()
        {
            return "TargetAction skill:" + skill + " target:" + GetTarget() + " destination:" + (Destination != null ? Destination.node.ToString() : "none");
        }
    }
}
