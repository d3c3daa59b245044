/*
 * Base for actions on a scarab node. OnStart reads the NodeScarabs component from the GameObject
 * held in sharedScarabSelected, so subclasses can use nodeScarab.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Entities;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus")]
    public abstract class ActionNodeScarabs : ActionTask {
        public SharedGameObject sharedScarabSelected;

        protected NodeScarabs nodeScarab;

        public override void OnStart() {
            base.OnStart();

            this.nodeScarab = this.sharedScarabSelected.Value.GetComponent<NodeScarabs>();
        }
    }
};
