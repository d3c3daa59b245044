using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Attack on a main target whose discharge then chains, in the order the targets were added,
    /// to the other targets of the cone behind it; each link starts where the previous one
    /// ended. A few links also strike empty nodes of the cone.
    /// </summary>
    public class TaskSkillAttackSingleTargetChainConeAreaExecute : TaskSkillAttackSingleTargetExecute
    {
        /// <summary>
        /// Most links that strike empty nodes of the chain cone after the targets.
        /// </summary>
        private const int MAX_CHAIN_ON_EMPTY_NODES = 2;

        /// <summary>
        /// Chain search of the main target: its targets and the nodes of its cone.
        /// </summary>
        protected TargetDestroyableSearch search;

        public TaskSkillAttackSingleTargetChainConeAreaExecute()
        {
        }

        public TaskSkillAttackSingleTargetChainConeAreaExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public void SetSearch(TargetDestroyableSearch search)
        {
            this.search = search;
        }

        protected override IEnumerator AttackOthers(TargetDestroyableInfo target)
        {
            Vector3 start = target.GetTargetPoint();
            for (int i = 0; i < targets.Count; i++)
            {
                TargetDestroyableInfo chained = targets[i];
                if (chained == target || chained.GetTarget() == null || chained.GetTarget() == target.GetTarget())
                {
                    continue;
                }

                // A target killed by an earlier link is skipped; the chain goes on from the last
                // link that landed.
                if (SearchAllConstraints.Dead(chained.GetTarget()))
                {
                    continue;
                }

                Vector3 destination = chained.GetTargetPoint();
                AppendStep(GetChainVfxStep(chained, start, destination));
                yield return Hit(chained, GetHitInfo(chained));
                start = destination;
            }

            foreach (GridNode gridNode in GetEmptyNodes(MAX_CHAIN_ON_EMPTY_NODES))
            {
                AppendStep(GetChainVfxFloorStep(start, gridNode.Position));
            }
        }

        /// <summary>
        /// Chain link towards a target; the projectile raises the hit events on that target.
        /// Either end may be omitted: a missing start falls back to the main target's point and a
        /// missing destination to this target's point.
        /// </summary>
        protected virtual Step GetChainVfxStep(TargetDestroyableInfo target, Vector3? start = null, Vector3? destination = null)
        {
            start = start ?? GetDefaultTargetInfo().GetTargetPoint();
            destination = destination ?? target.GetTargetPoint();

            return new StepVFXProjectileContainerPlay<VFXArcRifleLightningContainer>(
                    AssetLibrary.Get<VFXLibrary>().arcRifleLigthning,
                    target.GetTarget(),
                    target.GetTarget(),
                    NodeConfig.EVENT.Attack_Hit.ToString(),
                    NodeConfig.EVENT.Attack_Hit_End.ToString()
                )
                .SetPosition(start.Value, destination.Value);
        }

        /// <summary>
        /// Chain link that ends on an empty node, so it raises no hit event.
        /// </summary>
        protected virtual Step GetChainVfxFloorStep(Vector3 start, Vector3 destination)
        {
            return new StepVFXProjectileContainerPlay<VFXArcRifleLightningFloorContainer>(
                    AssetLibrary.Get<VFXLibrary>().arcRifleLigthningFloor
                )
                .SetPosition(start, destination);
        }

        /// <summary>
        /// Up to max nodes of the chain cone, picked at random, that no target stands on.
        /// </summary>
        protected List<GridNode> GetEmptyNodes(int max)
        {
            List<GridNode> result = new List<GridNode>();
            if (search == null || max <= 0)
            {
                return result;
            }

            HashSet<GridNode> occupied = new HashSet<GridNode>();
            foreach (TargetDestroyableInfo targetInfo in targets)
            {
                if (targetInfo.GetTarget() == null)
                {
                    continue;
                }

                foreach (GridNode gridNode in targetInfo.GetTarget().GetGridNodes())
                {
                    occupied.Add(gridNode);
                }
            }

            if (item != null)
            {
                foreach (GridNode gridNode in item.GetGridNodes())
                {
                    occupied.Add(gridNode);
                }
            }

            List<GridNode> candidates = new List<GridNode>();
            foreach (GridNode gridNode in search.GetNodes())
            {
                if (gridNode != null && !occupied.Contains(gridNode))
                {
                    candidates.Add(gridNode);
                }
            }

            while (result.Count < max && candidates.Count > 0)
            {
                int index = Random.Range(0, candidates.Count);
                result.Add(candidates[index]);
                candidates.RemoveAt(index);
            }

            return result;
        }
    }
}
