/*
 * Base for target tasks that may move before acting. OnStart reads the caster's move skill,
 * movement range and movable interface, and clears searchInfos. OnUpdate asks the subclass for
 * candidate tiles through GetSearchInfos, then builds actions from them with GetTargetActions,
 * checks them, and publishes them to sharedTargetActions, failing when none remain. GetSearchInfos
 * has to run first because GetTargetActions reads searchInfos.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus")]
    public abstract class GetTargetsWithMove : GetTargets
    {
        protected ISkill skillMove;
        protected float movementRangeMax;
        protected INodeMovable nodeMoveable;
        protected List<SearchInfo> searchInfos = new List<SearchInfo>();

        /// <summary>
        /// One candidate stop. path stays null until a subclass builds one, and entries without a
        /// path are skipped when actions are built. Every constructor call shown passes the same
        /// entry as destination and LookAt.
        /// </summary>
        protected class SearchInfo
        {
            public GridPath path;
            public readonly ZenveVik.Utils.BFS.BFSData<GridNode> destination;
            public readonly ZenveVik.Utils.BFS.BFSData<GridNode> LookAt;
            public TargetDestroyableInfo targetDestroyableInfo;

            public SearchInfo(ZenveVik.Utils.BFS.BFSData<GridNode> destination, ZenveVik.Utils.BFS.BFSData<GridNode> lookAt)
            {
                this.destination = destination;
                LookAt = lookAt;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            skillMove = nodeSkillable.GetSkills().GetSkillMove();
            // Must follow the skillMove assignment, since the range reads it.
            movementRangeMax = GetMovementRangeMax();
            searchInfos.Clear();
            nodeMoveable = nodeSkillable as INodeMovable;
        }

        private float GetMovementRangeMax()
        {
            // No move skill gives 0; otherwise the attribute is clamped at 0, so -2 gives 0 and 5
            // gives 5.
            return skillMove == null
                ? 0
                : Mathf.Max(0, nodeSkillable.GetAttributes().GetValue<global::Mechanicus.Dungeon.Data.Attributes.AttributeMovementRangeMax>()) * 1f;
        }

        public override TaskStatus OnUpdate()
        {
            GetSearchInfos();
            GetTargetActions();
            CheckTargetActions();
            Debug($"TargetActions: {targetActions.Count}");
            if (targetActions.Count == 0)
            {
                return TaskStatus.Failure;
            }
            sharedTargetActions.SetValue(targetActions);
            return TaskStatus.Success;
        }

        protected abstract void GetSearchInfos();

        protected virtual void GetTargetActions()
        {
            TargetDestroyableSearch targetDestroyableSearch = new TargetDestroyableSearch(nodeSkillable,
                skill.Get<global::Mechanicus.Dungeon.Data.Skills.SkillBehaviourTarget>().GetDefaultInfo());
            foreach (SearchInfo searchInfo in searchInfos)
            {
                if (searchInfo.path == null)
                {
                    continue;
                }

                // One search object is re-aimed at each stop, so its results are used before the
                // next origin is set.
                targetDestroyableSearch.SetLookAt(searchInfo.LookAt.node.Position);
                targetDestroyableSearch.SetOrigin(searchInfo.destination.node);
                targetDestroyableSearch.SearchTarget();
                foreach (TargetDestroyableInfo destroyableInfo in targetDestroyableSearch.GetTargets())
                {
                    TargetAction targetAction = new TargetAction(skill, destroyableInfo);
                    targetAction.AddMove(searchInfo.path, searchInfo.destination);
                    targetActions.Add(targetAction);
                }
            }
        }
    }
}
