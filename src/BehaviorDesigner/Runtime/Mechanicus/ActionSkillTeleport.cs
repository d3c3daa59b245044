/*
 * Teleports the skill owner to the shared destination node's position. It drives the skill's
 * execute task through the ITaskINodeSkillableTeleport interface after the base class checks pass.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using System.Collections;
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Blackbox;
    using global::Mechanicus.Dungeon.Blackbox.Tasks;
    using global::Mechanicus.Dungeon.Data.Skills;
    using global::Mechanicus.Dungeon.Helpers;
    using JetBrains.Annotations;
    using Debug = UnityEngine.Debug;

    [TaskCategory("Mechanicus/Character/Skill")]
    public class ActionSkillTeleport: ActionINodeControllableSkill {
        public SharedTargetAction sharedTargetAction;

        protected override bool IsFailure() {
            if(this.sharedTargetAction == null)
                return true;

            return false;
        }

        protected override IEnumerator Task() {
            ITaskINodeSkillableTeleport teleportTask = this.GetTask(this.skill);
            // If the execute task lacks that interface, two errors are logged and the routine ends
            // without running anything. Because IsFailure does not test this case, CheckTask still
            // reports Success once the timeline empties.
            if(teleportTask == null) {
                Debug.LogError(this + ":");
                Debug.LogError(this.skill.GetBehaviourTask().GetTaskExecute() + " must implement the ITaskINodeSkillableTeleport");
                yield break;
            }

            // The destination is set on the task just before it runs.
            teleportTask.SetDestination(this.sharedTargetAction.Value.Destination.node.Position);
            yield return BlackboxManager.Execute(teleportTask, this);
        }

        private ITaskINodeSkillableTeleport GetTask(ISkill skill) {
            ITaskNodeSkillable task = skill.GetBehaviourTask().GetTaskExecute();
            return task as ITaskINodeSkillableTeleport;
        }
    }
};
