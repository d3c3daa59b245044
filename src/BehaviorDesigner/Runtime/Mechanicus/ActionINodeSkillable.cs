namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Entities;
    using JetBrains.Annotations;

    /// <summary>
    /// Base for tree actions that work on the unit running the tree; the skillable node is read
    /// from the tree's own object, or else from the shared object, each time the task starts.
    /// </summary>
    [TaskCategory("Mechanicus")]
    public abstract class ActionINodeSkillable : ActionTask {
        public SharedGameObject sharedNodeControllable;

        protected INodeSkillable nodeSkillable;

        public override void OnStart() {
            base.OnStart();

            // The tree's own object is tried first; the shared object only when it has no
            // skillable node.
            this.nodeSkillable = this.gameObject.GetComponent<INodeSkillable>();
            if(this.nodeSkillable == null && this.sharedNodeControllable != null && this.sharedNodeControllable.Value != null)
                this.nodeSkillable = this.sharedNodeControllable.Value.GetComponent<INodeSkillable>();
        }
    }
};
