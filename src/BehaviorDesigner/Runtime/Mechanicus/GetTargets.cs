using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    /// <summary>
    /// Base of the tasks that list what the unit can do with a skill: each run starts with the
    /// skill found by tag and an empty list, the subclass fills targetActions, CheckTargetActions
    /// filters them, and the result is handed to the tree in sharedTargetActions.
    /// </summary>
    [TaskCategory("Mechanicus")]
    public abstract class GetTargets : ConditionalINodeSkillable
    {
        public SharedListTargetAction sharedTargetActions;
        public SkillBehaviourTag.TAG skillTag;
        protected ISkill skill;
        protected readonly List<TargetAction> targetActions = new List<TargetAction>();

        public override void OnStart()
        {
            base.OnStart();
            // A missing tag leaves skill null; the subclasses decide whether that fails.
            skill = nodeSkillable.GetSkills().Get(skillTag);
            targetActions.Clear();
        }

        /// <summary>
        /// Drops empty entries and repeats: an action equal to an earlier one (same skill, same
        /// target, same destination tile, same path) is removed, so the Select tasks weigh each
        /// option once.
        /// </summary>
        protected void CheckTargetActions()
        {
            for (int index = targetActions.Count - 1; index >= 0; index--)
            {
                TargetAction targetAction = targetActions[index];
                if (targetAction == null)
                {
                    targetActions.RemoveAt(index);
                    continue;
                }
                for (int other = 0; other < index; other++)
                {
                    if (IsSame(targetActions[other], targetAction))
                    {
                        targetActions.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        private static bool IsSame(TargetAction a, TargetAction b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Skill != b.Skill || a.GetTarget() != b.GetTarget() || a.Path != b.Path)
            {
                return false;
            }
            if ((a.TargetInfos == null) != (b.TargetInfos == null))
            {
                return false;
            }
            if (a.TargetInfos != null && a.targetPositionCone != b.targetPositionCone)
            {
                return false;
            }
            if (a.Destination == null || b.Destination == null)
            {
                return a.Destination == b.Destination;
            }
            return a.Destination.node == b.Destination.node;
        }
    }
}
