using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Brings what shows the state of a node back in line with it, after its state was changed
    /// outside its own tasks (a load, a knock-out countdown, a kill, a servoskull sent away): a
    /// knocked-out unit lies in its death pose with its model dimmed, the skill bar of a squad
    /// unit shows what it can still do. With refreshLife its health bar is redrawn; with
    /// refreshTurnEntities the turn bar too.
    /// </summary>
    public class TaskNodeRefreshState : TaskItem<Node>, ITaskInstant
    {
        private readonly bool refreshLife;

        private readonly bool refreshTurnEntities;

        public TaskNodeRefreshState(Node node, bool refreshLife = false, bool refreshTurnEntities = false) : base(node)
        {
            this.refreshLife = refreshLife;
            this.refreshTurnEntities = refreshTurnEntities;
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            INodeDestroyable nodeDestroyable = item.GetComponent<INodeDestroyable>();
            if (nodeDestroyable != null && nodeDestroyable.GetLife() != null)
            {
                if (SearchAllConstraints.Dead(nodeDestroyable) && nodeDestroyable.IsReviveable())
                {
                    AppendStep(new StepINodeAnimateStateFactory(nodeDestroyable, NodeConfig.TRIGGER.Hurt_Melee_Death, true));
                    if (item.nodeRenderer != null)
                    {
                        NodeRendererNecronRevivable necronRenderer = item.nodeRenderer.Get<NodeRendererNecronRevivable>();
                        if (necronRenderer != null)
                        {
                            AppendStep(new StepNodeRendererNecronRevivableDead(necronRenderer));
                        }

                        NodeRendererXenariteBossRevivable bossRenderer = item.nodeRenderer.Get<NodeRendererXenariteBossRevivable>();
                        if (bossRenderer != null && bossRenderer.GetState() != NodeRendererXenariteBossRevivable.STATE.REVIVED)
                        {
                            AppendStep(new StepNodeRendererXenariteBossRevivableDead(bossRenderer));
                        }
                    }
                }

                if (refreshLife)
                {
                    AppendStep(new StepHUDINodeDestroyableHealthRefresh(nodeDestroyable));
                }
            }

            INodeControllable nodeControllable = item.GetComponent<INodeControllable>();
            if (nodeControllable != null && nodeControllable.IsMechanicus())
            {
                AppendStep(new StepUISkillsRefreshSkills());
            }

            if (refreshTurnEntities)
            {
                AppendStep(new StepUITurnEntitiesRefresh());
            }
        }

        protected override string AddToStringInfo()
        {
            return "life: " + refreshLife + " turn entities: " + refreshTurnEntities;
        }
    }
}
