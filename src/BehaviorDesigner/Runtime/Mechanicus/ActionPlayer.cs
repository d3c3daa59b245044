/*
 * Base for actions on a player. OnStart reads the player data from the NodePlayer component on the
 * GameObject held in sharedNodePlayer and keeps it in player for subclasses.
 */
namespace BehaviorDesigner.Runtime.Mechanicus {
    using BehaviorDesigner.Runtime.Tasks;
    using global::Mechanicus.Dungeon.Entities;
    using JetBrains.Annotations;

    [TaskCategory("Mechanicus")]
    public abstract class ActionPlayer : ActionTask {
        public SharedGameObject sharedNodePlayer;

        protected NodePlayer nodePlayer;
        protected Player player;

        public override void OnStart() {
            base.OnStart();

            this.player = this.sharedNodePlayer.Value.GetComponent<NodePlayer>().data.player;
        }
    }
};
